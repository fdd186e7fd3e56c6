/*
 * Hosts running tutorials on one persistent GameObject. The lazily created singleton adds one
 * TutorialBehaviour component per tutorial, and that component's Update starts the tutorial once
 * IsCanStart passes and updates it every frame after. Removing a tutorial ends it and destroys its
 * component.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Libra.Unity
{
    public class TutorialManager
    {
        private static TutorialManager k_Instance;

        /// <summary>
        /// One component per tutorial; adding the same tutorial again is ignored.
        /// </summary>
        private Dictionary<ITutorial, TutorialBehaviour> m_TutorialDic = new Dictionary<ITutorial, TutorialBehaviour>();

        private GameObject m_TutorialRoot;

        public static TutorialManager GetInstance()
        {
            if (k_Instance == null)
            {
                k_Instance = new TutorialManager();

                GameObject newroot = new GameObject("TutorialRoot");

                GameObject.DontDestroyOnLoad(newroot);

                k_Instance.m_TutorialRoot = newroot;
            }
            return k_Instance;
        }

        public void AddTutorial(ITutorial tutorial)
        {
            if (!m_TutorialDic.ContainsKey(tutorial))
            {

                TutorialBehaviour behaviour = m_TutorialRoot.AddComponent<TutorialBehaviour>();

                behaviour.tutorial = tutorial;
                m_TutorialDic.Add(tutorial, behaviour);
            }
        }

        public void RemoveTutorial(ITutorial tutorial)
        {
            if (m_TutorialDic.ContainsKey(tutorial))
            {
                // End calls OnEnd only if the tutorial had started.
                m_TutorialDic[tutorial].End();
                GameObject.Destroy(m_TutorialDic[tutorial]);
                m_TutorialDic.Remove(tutorial);
            }
        }

        /// <summary>
        /// Unlike RemoveTutorial, this destroys the components without calling End, so OnEnd does
        /// not run.
        /// </summary>
        public void ClearTutorial()
        {
            foreach (var item in m_TutorialDic)
            {
                GameObject.Destroy(item.Value);
            }
            m_TutorialDic.Clear();
        }
    }
    class TutorialBehaviour : MonoBehaviour
    {

        public ITutorial tutorial;
        private bool isStart = false;

        public void End()
        {
            if (isStart)
            {
                tutorial.OnEnd();
            }
        }
        /// <summary>
        /// Polls IsCanStart each frame until it passes, then calls OnStart once and OnUpdate on
        /// later frames.
        /// </summary>
        void Update()
        {
            if (isStart)
            {
                tutorial.OnUpdate();
            }
            else
            {
                if (tutorial.IsCanStart())
                {
                    isStart = true;
                    tutorial.OnStart();
                }
            }
        }

    }
}
