/*
 * Runs a tutorial as a list of commands driven frame by frame. TutorialManager's behaviour calls
 * IsCanStart until it passes, then OnStart once, then OnUpdate every frame. OnUpdate hands the
 * current command to the subclass's OnGotoCommand and waits until the subclass calls NextStep or
 * GotoStep. Once the index passes the last command, the tutorial removes itself through
 * TutorialManager, which triggers OnEnd. Before each command, static flags on LegendTutorial can
 * move the index forward for particular tutorial ids.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

namespace Libra.Unity
{
    public abstract class BaseTutorial : ITutorial
    {
        public interface IHandler
        {
            bool IsPreviousFinsh(byte tutorialId);
            void StartTutorial(byte tutorialId);
            void FinishTutorial(byte tutorialId);
        }

        private byte m_TutorialId;
        private bool m_IsExcuteCommand;
        private int m_CommandId;
        protected List<BaseTutorialCommand> commandList = new List<BaseTutorialCommand>();
        private bool m_SkipPrevFinish;
        private IHandler m_Handler;

        public BaseTutorial(byte tutorialId, bool skipPrevFinish = false)
        {
            m_TutorialId = tutorialId;
            m_SkipPrevFinish = skipPrevFinish;
        }

        public void SetHandler(IHandler handler)
        {
            m_Handler = handler;
        }

        /// <summary>
        /// m_Handler must be set unless skipPrevFinish was passed; the subclass's trigger check
        /// runs only after the prerequisite test passes.
        /// </summary>
        public bool IsCanStart()
        {
            return (m_SkipPrevFinish || m_Handler.IsPreviousFinsh(m_TutorialId)) && IsTriggerMatch();
        }

        /// <summary>
        /// 开始教程的时候调用到该方法（只调用一次）
        /// </summary>
        public virtual void OnStart()
        {
            m_Handler.StartTutorial(m_TutorialId);
        }

        public virtual void OnUpdate()
        {
            // m_IsExcuteCommand stays true while the subclass works on the current command. Only
            // NextStep or GotoStep clears it, so each call to either lets exactly one more command
            // be dispatched.
            if (!m_IsExcuteCommand)
            {
                Skip();
                // An index at or beyond commandList.Count ends the tutorial, including when Skip
                // sets it to Count; an empty list ends on the first update.
                if (m_CommandId > commandList.Count - 1)
                {
                    TutorialManager.GetInstance().RemoveTutorial(this);
                    return;
                }

                m_IsExcuteCommand = true;
                BaseTutorialCommand command = commandList[m_CommandId];
                OnGotoCommand(command);             
            }
        }
        /// <summary>
        /// The LegendTutorial flags are shared by all tutorials. Setting m_CommandId to Count ends
        /// this tutorial, while Count - 1 jumps to its last command. SkipToFirstBattle and
        /// SkipEndStory are cleared by whichever tutorial updates first, so they act only if that
        /// tutorial has the matching id.
        /// </summary>
        private void Skip()
        {
            //绘制1第一张卡
            if (LegendTutorial.SkipToDrawCard)
            {
                if (m_TutorialId < 4)
                {
                    m_CommandId = commandList.Count;
                }
                if( m_TutorialId == 4)
                {
                    LegendTutorial.SkipToDrawCard = false;
                }
            }
            //跳到第一场战斗前提示
            if (LegendTutorial.SkipToFirstBattle)
            {
                LegendTutorial.SkipToFirstBattle = false;
                if (m_TutorialId == 5)
                {
                    m_CommandId = commandList.Count - 1;
                }
            }
            if (LegendTutorial.SkipFirstBattle && m_TutorialId == 6)
            {
                if (!UnityEngine.SceneManagement.SceneManager.GetActiveScene().name.Equals("main_1_xiaoguai"))
                {
                    m_CommandId = commandList.Count - 1;
                }
                else
                {
                    m_CommandId = commandList.Count;
                }
                LegendTutorial.SkipFirstBattle = false;
                // Hands the skip on to tutorial 7, which then finishes on its next update.
                LegendTutorial.SkipToEndStory = true;
            }
            if (LegendTutorial.SkipToEndStory && m_TutorialId == 7)
            {
                m_CommandId = commandList.Count;
                LegendTutorial.SkipToEndStory = false;
            }
            if (LegendTutorial.SkipEndStory)
            {
                LegendTutorial.SkipEndStory = false;
                if (m_TutorialId == 8)
                {
                    m_CommandId = commandList.Count - 1;
                }
            }
        }

        /// <summary>
        /// 教程结束的时候调用该方法（只调用一次）
        /// </summary>
        public virtual void OnEnd()
        {
            m_Handler.FinishTutorial(m_TutorialId);
        }

        protected void NextStep()
        {
            m_CommandId++;
            m_IsExcuteCommand = false;
        }

        protected void GotoStep(int commandId)
        {
            m_CommandId = commandId;
            m_IsExcuteCommand = false;
        }

        protected abstract void OnGotoCommand(BaseTutorialCommand command);

        protected abstract bool IsTriggerMatch();
    }

    public class BaseTutorialCommand
    {
        public BaseTutorialCommand(byte _CommandId, params object[] _args)
        {
            commandId = _CommandId;
            args = _args;
        }

        public BaseTutorialCommand() { }

        public byte commandId { get; set; }
        public object[] args { get; set; }
    }
}
