/*
 * Points the city camera and then guides a tap on the dungeon building. SetCamera waits in a
 * coroutine for MouseCameraScript before advancing, and a story range and a ClickBuilding entry
 * follow. IsTriggerMatch gates the tutorial on the scene, the player level and the number of open
 * UI prefabs.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using Libra.Unity.UI;
using UnityEngine.SceneManagement;
using g.formula;

public class DungeonTutorial : LegendTutorial
{
    enum CustomAction
    {
        SetCamera, //设置相机位置
        PopHelp
    }

    public DungeonTutorial()
        : base(TutorialType.Dungon)
    {
        
    }

    public override void OnStart()
    {
        base.OnStart();

        commandList.Add(new TutorialData.Command(string.Empty, TutorialData.Command.CommandType.Custom, (int)CustomAction.SetCamera));
        commandList.Add(new TutorialData.Command(string.Empty, TutorialData.Command.CommandType.Story, 239, 241));
        commandList.Add(new TutorialData.Command(string.Empty, TutorialData.Command.CommandType.ClickBuilding, "Dungeon", GetFingerTipes("LOC_TUTORIAL_TAP_054")));
    }

    protected override void OnGotoCommand(TutorialData.Command command)
    {
        base.OnGotoCommand(command);

        if (command.commandType == TutorialData.Command.CommandType.Custom)
        {
            CustomAction action = (CustomAction)command.args[0];
            switch (action)
            {
                case CustomAction.SetCamera:
                    LegendRoot.GetInstance().StartCoroutine(StartToSetCamera());
                    break;
                default:
                    break;
            }
        }
    }

    /// <summary>
    /// Polls each frame until Camera.main carries a MouseCameraScript, then sets the position to
    /// -100 and advances.
    /// </summary>
    IEnumerator StartToSetCamera()
    {
        while (Camera.main.GetComponent<MouseCameraScript>() == null)
        {
            yield return 0;
        }
        Camera.main.GetComponent<MouseCameraScript>().SetCameraPosition(-100);
        NextStep();
    }

    protected override bool IsTriggerMatch()
    {
        // Matches only in scene main_1_xiaoguai, with playerLv at least the formula result and at
        // most two prefabs in the current UI list. For example, an unlock level of 10 with
        // playerLv 9 does not match.
        int level = GFormula.runIntFormula(ConstantData.Frm_Dungeon_Unlock_Level);
        return SceneManager.GetActiveScene().name.Equals("main_1_xiaoguai") && GameData.GetInstance().playerLv >= level && UIRootPlayerScript.GetCurrentPrefabList().Count <= 2;
    }
}
