/*
 * Runs a scripted tutorial that leads the player from the main screen through the level map, a
 * level detail panel, the UISixMan screen, a formation screen and a battle, then back to the map.
 * OnStart installs a prepared player into GameData, subscribes to network response 1015 and queues
 * the ordered command list. OnGotoCommand receives each command, passes it to the base and handles
 * Custom ones here. Some Custom steps set a static block flag and advance at once with NextStep.
 * Others start a coroutine on LegendRoot that checks a condition every frame and calls NextStep
 * once it holds. The response handler and one of these coroutines share the m_bGetSixman flag, and
 * OnEnd removes the subscription.
 */
using UnityEngine;
using System.Collections;
using Libra.Unity;
using Libra.Unity.UI;
using com.tellaren.legend.net.protocol;
public class ThirdBattleTutorial : LegendTutorial
{
    GameObject m_GoElementIntro;

    /// <summary>
    /// Set by OnGetSixMan when response 1015 arrives and read by StartToWaitingForGetSixMan;
    /// OnStart resets it so each run waits for its own reply.
    /// </summary>
    bool m_bGetSixman = false;
    /// <summary>
    /// Step identifiers stored in args[0] of Custom commands and read back in OnGotoCommand by
    /// casting to int and then to CustomAction.
    /// </summary>
    enum CustomAction
    {
        EnableTutorialSelectLevel,
        DisableTutorialSelectLevel,
        SetBattleType,//set BattleType
        WaitingForBattleEnd,
        WaitingForBattleUIReady,
        EnableFormationBlock,
        DisableFormationBlock,
        WaitingForGetSixman,
    }
    public ThirdBattleTutorial()
        : base(TutorialType.ThirdBattle, false)
    {

    }
    public override void OnStart()
    {
        base.OnStart();

        // The tutorial runs against a player built by TutorialManagerHelper; it is installed in
        // GameData before any command is queued.
        PPlayer player = TutorialManagerHelper.BuildTeachThreePlayer();
        GameData.GetInstance().Player = player;
        GameData.GetInstance().SetDataToTempInFormationChars();

        // Registered before any step runs, so a 1015 reply that arrives before the
        // WaitingForGetSixman step still sets the flag, and that step then passes on its first
        // check.
        NetworkManager.GetHandler().RegisterResponseReceiver(1015, OnGetSixMan);
        m_bGetSixman = false;

        // Steps run in list order; Custom entries bracket the taps they guard, with
        // EnableTutorialSelectLevel before the level taps and DisableTutorialSelectLevel after the
        // battle button, and the formation block around the formation battle button.
        commandList.Add(new TutorialData.Command(string.Empty, TutorialData.Command.CommandType.WaitForScreenFadeout));
        commandList.Add(new TutorialData.Command(string.Empty, TutorialData.Command.CommandType.ClickBuilding, "MainTask", GetFingerTipes("LOC_TUTORIAL_TAP_014")));
        commandList.Add(new TutorialData.Command(string.Empty, TutorialData.Command.CommandType.WaitScene, "Level_map"));
        commandList.Add(new TutorialData.Command(string.Empty, TutorialData.Command.CommandType.WaitForScreenFadeout));
        commandList.Add(new TutorialData.Command(string.Empty, TutorialData.Command.CommandType.WaitTime, 0.4f));
        commandList.Add(new TutorialData.Command(string.Empty, TutorialData.Command.CommandType.ClickBuilding, "Teach", GetFingerTipes("LOC_TUTORIAL_TAP_015")));
        commandList.Add(new TutorialData.Command(string.Empty, TutorialData.Command.CommandType.Custom, CustomAction.EnableTutorialSelectLevel));
        commandList.Add(new TutorialData.Command(string.Empty, TutorialData.Command.CommandType.WaitTime, 0.4f));
        commandList.Add(new TutorialData.Command(string.Empty, TutorialData.Command.CommandType.ClickCom, "HUDCityStateBar", "Mask/BG/UIMapFunction/DeltailLevelListBG/DetailLevelList/ScrollRect/Content/DetailLevel2", GetFingerTipes("LOC_TUTORIAL_TAP_051")));
        commandList.Add(new TutorialData.Command(string.Empty, TutorialData.Command.CommandType.WaitTime, 0.4f));
        commandList.Add(new TutorialData.Command(string.Empty, TutorialData.Command.CommandType.ClickCom, "HUDCityStateBar", "Mask/BG/UIMapFunction/DetailLevelPanel/battleBtn", GetFingerTipes("LOC_TUTORIAL_TAP_016")));
        commandList.Add(new TutorialData.Command(string.Empty, TutorialData.Command.CommandType.Custom, CustomAction.DisableTutorialSelectLevel));
        // After UISixMan is shown, the list holds until response 1015 has arrived before offering
        // the T_1 tap.
        commandList.Add(new TutorialData.Command(string.Empty, TutorialData.Command.CommandType.WaitUI, "UISixMan", true));
        commandList.Add(new TutorialData.Command(string.Empty, TutorialData.Command.CommandType.Custom, CustomAction.WaitingForGetSixman));
        commandList.Add(new TutorialData.Command(string.Empty, TutorialData.Command.CommandType.WaitTime, 0.25f));
        commandList.Add(new TutorialData.Command(string.Empty, TutorialData.Command.CommandType.ClickCom, "UISixMan", "Mask/BG/List/Frame/Pnl_Sixman/ListView/Viewport/Content/T_1", GetFingerTipes("LOC_TUTORIAL_TAP_017")));
        commandList.Add(new TutorialData.Command(string.Empty, TutorialData.Command.CommandType.WaitScene, "Level_zhengbei"));
        commandList.Add(new TutorialData.Command(string.Empty, TutorialData.Command.CommandType.WaitForScreenFadeout));
        // BattleType is set only after Level_zhengbei has loaded and faded in, just before the
        // formation battle button is offered.
        commandList.Add(new TutorialData.Command(string.Empty, TutorialData.Command.CommandType.Custom, CustomAction.SetBattleType));
        commandList.Add(new TutorialData.Command(string.Empty, TutorialData.Command.CommandType.Custom, CustomAction.EnableFormationBlock));
        commandList.Add(new TutorialData.Command(string.Empty, TutorialData.Command.CommandType.ClickCom, "UIFormationNew", "UIChooseArmy/BackGround/BattleBtn", GetFingerTipes("LOC_TUTORIAL_TAP_018")));
        commandList.Add(new TutorialData.Command(string.Empty, TutorialData.Command.CommandType.Custom, CustomAction.DisableFormationBlock));

        commandList.Add(new TutorialData.Command(string.Empty, TutorialData.Command.CommandType.WaitScene, "Level_jiaoxueguan"));
        // The battle is waited out in two steps: first until the HUD skill panel shows, with input
        // blocked meanwhile, then until the battle's result UI shows.
        commandList.Add(new TutorialData.Command(string.Empty, TutorialData.Command.CommandType.Custom, CustomAction.WaitingForBattleUIReady));
        commandList.Add(new TutorialData.Command(string.Empty, TutorialData.Command.CommandType.Custom, CustomAction.WaitingForBattleEnd));
        commandList.Add(new TutorialData.Command(string.Empty, TutorialData.Command.CommandType.WaitScene, "Level_map"));
        commandList.Add(new TutorialData.Command(string.Empty, TutorialData.Command.CommandType.WaitForScreenFadeout));
        commandList.Add(new TutorialData.Command(string.Empty, TutorialData.Command.CommandType.WaitTime, 0.3f));
        commandList.Add(new TutorialData.Command(string.Empty, TutorialData.Command.CommandType.Dialog, BuildGuideDialogStr("LOC_TUTORIAL_CONVERSATION_066")));
        commandList.Add(new TutorialData.Command(string.Empty, TutorialData.Command.CommandType.ClickCom, "HUDCityStateBar", "Mask/BG/UIMapFunction/DeltailLevelListBG/Button", GetFingerTipes("LOC_TUTORIAL_TAP_052")));
        commandList.Add(new TutorialData.Command(string.Empty, TutorialData.Command.CommandType.WaitTime, 0.35f));
    }

    protected override bool IsTriggerMatch()
    {
        // Always reports no trigger match.
        return false;
    }

    protected override void OnGotoCommand(TutorialData.Command command)
    {
        base.OnGotoCommand(command);
        if (command.commandType == TutorialData.Command.CommandType.Custom)
        {
            // args[0] holds a boxed CustomAction from OnStart; unboxing it as int works because
            // int is the enum's underlying type, and a Custom command parsed from text holds a
            // plain int, so both forms reach the same switch.
            CustomAction customAction = (CustomAction)(int)command.args[0];
            // Flag-only actions call NextStep at once; the Waiting actions hand NextStep to a
            // coroutine and return without advancing, and a value with no case leaves the tutorial
            // on this step.
            switch (customAction)
            {
                case CustomAction.EnableTutorialSelectLevel:
                    UIMap.TutorialBlock = true;
                    NextStep();
                    break;
                case CustomAction.DisableTutorialSelectLevel:
                    UIMap.TutorialBlock = false;
                    NextStep();
                    break;
                case CustomAction.SetBattleType:
                    BattleOriginalInfo.GetInstance().BattleType = 54;
                    NextStep();
                    break;
                case CustomAction.WaitingForBattleEnd:
                    LegendRoot.GetInstance().StartCoroutine(StartToWaitingForBattleEnd());
                    break;
                case CustomAction.WaitingForBattleUIReady:
                    LegendRoot.GetInstance().StartCoroutine(StartToWaitingForBattleUIReady());
                    break;
                case CustomAction.EnableFormationBlock:
                    FormationScript.EnableTutorialBlock = true;
                    NextStep();
                    break;
                case CustomAction.DisableFormationBlock:
                    FormationScript.EnableTutorialBlock = false;
                    NextStep();
                    break;
                case CustomAction.WaitingForGetSixman:
                    LegendRoot.GetInstance().StartCoroutine(StartToWaitingForGetSixMan());
                    break;
            }
        }
    }

    public override void OnEnd()
    {
        base.OnEnd();
        // Uses the same opcode and delegate as OnStart so the matching receiver is removed.
        NetworkManager.GetHandler().CancelResponseReceiver(1015, OnGetSixMan);
    }

    IEnumerator StartToWaitingForBattleEnd()
    {
        // yield return 0 waits one frame, so this checks once per frame with no timeout.
        while (!BattleOriginalInfo.GetInstance().isOverUIShow)
        {
            yield return 0;
        }
        NextStep();
    }

    IEnumerator StartToWaitingForBattleUIReady()
    {
        // The TutorialBlock prefab stays up only while the skill panel is hidden; it is removed
        // before NextStep so the next step starts without it.
        GameObject blockGo = UIRootScript.InstallUIPrefab("UI/Tutorial/TutorialBlock");
        while (!HUDScript.GetInstance().isSkillPanelShow)
        {
            yield return 0;
        }
        UIRootScript.UninstallUIPrefab(blockGo);
        NextStep();
    }

    IEnumerator StartToWaitingForGetSixMan()
    {
        while (!m_bGetSixman)
        {
            yield return 0;
        }
        NextStep();
    }

    void OnGetSixMan(LResponse response)
    {
        // The response content is not read; its arrival alone releases the wait.
        m_bGetSixman = true;
    }
}
