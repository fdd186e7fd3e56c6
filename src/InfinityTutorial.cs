/*
 * Leads the player into the infinity map once it is unlocked. On start it waits for the main
 * camera's MouseCameraScript and sets the camera position to -100. It then plays story 230 to 231,
 * asks for a tap on the "Unlimit" building and waits for the "Level_Infinity" scene. It triggers
 * only in main_1_xiaoguai, when the player level reaches the unlock formula's result and at most
 * two UI prefabs are open.
 */
using UnityEngine;
using System.Collections;
using Libra.Unity;

public class InfinityTutorial : LegendTutorial
{
    private enum CustomAction
    { 
        WaitingForBattleEnd,
        SetCamera,
        PopHelp
    }

    public InfinityTutorial()
        :base(TutorialType.Infinity, true)
    {
        
    }

    public override void OnStart()
    {
        base.OnStart();

        // SetCamera comes first, so the story does not start until StartToSetCamera has moved the
        // camera and called NextStep.
        this.commandList.Add(new TutorialData.Command(string.Empty, TutorialData.Command.CommandType.Custom, CustomAction.SetCamera));
        this.commandList.Add(new TutorialData.Command(string.Empty,
            TutorialData.Command.CommandType.Story, 230, 231));
        //点击无尽地图
        this.commandList.Add(new TutorialData.Command(string.Empty,
            TutorialData.Command.CommandType.ClickBuilding, "Unlimit", GetFingerTipes("LOC_TUTORIAL_TAP_054")));
        //进入无尽地图
        this.commandList.Add(new TutorialData.Command(string.Empty,
            TutorialData.Command.CommandType.WaitScene, "Level_Infinity"));
    }

    protected override bool IsTriggerMatch()
    {
        // The unlock level is computed on each check. For example, if the formula yields 10, a
        // level 9 player fails the check and a level 10 player passes it.
        int level = g.formula.GFormula.runIntFormula(ConstantData.Frm_Infinitylevel_Unlock_Level);
        return UnityEngine.SceneManagement.SceneManager.GetActiveScene().name.Equals("main_1_xiaoguai") && GameData.GetInstance().playerLv >= level && Libra.Unity.UI.UIRootPlayerScript.GetCurrentPrefabList().Count <= 2;
    }

    /// <summary>
    /// Only Custom commands get extra handling after the base call. PopHelp advances at once, while
    /// the other two actions advance from their coroutines.
    /// </summary>
    protected override void OnGotoCommand(TutorialData.Command command)
    {
        base.OnGotoCommand(command);
        if (command.commandType == TutorialData.Command.CommandType.Custom)
        {
            CustomAction action = (CustomAction)(command.args[0]);
            switch (action)
            {
                case CustomAction.WaitingForBattleEnd:
                    LegendRoot.GetInstance().StartCoroutine(StartToWaitingForBattleEnd());
                    break;
                case CustomAction.PopHelp:
                    LegendRoot.GetInstance().PopHelpWithImage(2);
                    NextStep();
                    break;
                case CustomAction.SetCamera:
                    LegendRoot.GetInstance().StartCoroutine(StartToSetCamera());
                    break;
                default:
                    break;
            }
        }
    }

    IEnumerator StartToWaitingForBattleEnd()
    {
        while (!BattleOriginalInfo.GetInstance().isOverUIShow)
        {
            yield return 0;
        }
        NextStep();
    }

    /// <summary>
    /// Polls each frame until the main camera has a MouseCameraScript, so the position is not set
    /// before the component exists, then advances.
    /// </summary>
    IEnumerator StartToSetCamera()
    {
        while (Camera.main.GetComponent<MouseCameraScript>() == null)
        {
            yield return 0;
        }

        Camera.main.GetComponent<MouseCameraScript>().SetCameraPosition(-100f);
        NextStep();
    }
}
