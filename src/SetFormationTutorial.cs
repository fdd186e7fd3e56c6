/*
 * Runs the scripted formation tutorial on a prepared player. OnStart swaps in that player, resets
 * a static flag and queues commands: screen-fade waits, dialog ranges, taps on a building or on UI
 * paths, UI open/close waits and three custom actions. OnGotoCommand acts only on Custom commands
 * and reads the CustomAction from args[0]. The exchange step shares static state with
 * UIFormationCompiled: ExchangeCharOver is reset here and polled by a coroutine, and
 * CheatSetOneChar is switched on later.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;
using Libra.Unity;
using Libra.Unity.UI;
using com.tellaren.legend.net.protocol;
using UnityEngine.Events;

public class SetFormationTutorial : LegendTutorial
{
    /// <summary>
    /// Every Custom command queued in OnStart carries one of these values as args[0], and
    /// OnGotoCommand casts it back. A Custom command with any other argument type would fail on
    /// that cast.
    /// </summary>
    private enum CustomAction
    {
        WaitingForExchangeOver,
        SetOtherFormation,
        GoToCity,
    }

    /// <summary>
    /// Tap-hint prefab installed for the exchange step. The code that finishes the step (the
    /// coroutine, SelectAction or ChangeAction) uninstalls it and nulls the reference.
    /// </summary>
    private GameObject m_GoAnimTutorial = null;

    public SetFormationTutorial() : base(TutorialType.SetFormation, false)
    {
    }

    public override void OnStart()
    {
        base.OnStart();
        // The WaitingForExchangeOver coroutine polls this static flag. A true value left over from
        // an earlier run would let the exchange step pass at once, so it is reset before anything
        // is queued.
        UIFormationCompiled.ExchangeCharOver = false;
        //Section 1：交换角色
        PPlayer player = TutorialManagerHelper.BuildSetFormationPlayer();
        GameData.GetInstance().Player = player;
        commandList.Add(new TutorialData.Command(string.Empty, TutorialData.Command.CommandType.WaitForScreenFadeout));
        // Story commands take a first and last dialog index. Each later range starts one past the
        // previous end: +0..+3, +4..+5, +6..+8, +9..+10, then +11 to Dialog_Formation_End.
        commandList.Add(new TutorialData.Command(string.Empty, TutorialData.Command.CommandType.Story, Dialog_Formation_Start, Dialog_Formation_Start + 3));
        commandList.Add(new TutorialData.Command(string.Empty, TutorialData.Command.CommandType.ClickBuilding, "Formation", GetFingerTipes("LOC_TUTORIAL_TAP_006")));
        commandList.Add(new TutorialData.Command(string.Empty, TutorialData.Command.CommandType.WaitUI, "UIFormationCompiled", true));
        commandList.Add(new TutorialData.Command(string.Empty, TutorialData.Command.CommandType.Story, Dialog_Formation_Start + 4, Dialog_Formation_Start + 5));
        // ClickCom finds its target by a hierarchy path under the named UI, so the path must match
        // that prefab's object names exactly.
        commandList.Add(new TutorialData.Command(string.Empty, TutorialData.Command.CommandType.ClickCom, "UIFormationCompiled", "Mask/BG/BG/panels/formationBG/frame/charList/Image (2)", GetFingerTipes("LOC_TUTORIAL_TAP_054")));
        commandList.Add(new TutorialData.Command(string.Empty, TutorialData.Command.CommandType.WaitUI, "UICharacterList", true));
        commandList.Add(new TutorialData.Command(string.Empty, TutorialData.Command.CommandType.ClickCom, "UICharacterList", "Mask/BG/BG/Panel/Mask/Viewport/CharacterLayout/T_2", GetFingerTipes("LOC_TUTORIAL_TAP_007")));
        // Passing false waits for UICharacterList to close, so the next dialog starts only after a
        // character has been picked and the list has been dismissed.
        commandList.Add(new TutorialData.Command(string.Empty, TutorialData.Command.CommandType.WaitUI, "UICharacterList", false));
        commandList.Add(new TutorialData.Command(string.Empty, TutorialData.Command.CommandType.Story, Dialog_Formation_Start + 6, Dialog_Formation_Start + 8));
        commandList.Add(new TutorialData.Command(string.Empty, TutorialData.Command.CommandType.ClickCom, "UIFormationCompiled", "Mask/BG/BG/panels/formationBG/changeBtn", GetFingerTipes("LOC_TUTORIAL_TAP_054")));
        // Sits between the two taps on changeBtn. The custom wait holds the queue until
        // UIFormationCompiled sets ExchangeCharOver.
        commandList.Add(new TutorialData.Command(string.Empty, TutorialData.Command.CommandType.Custom, CustomAction.WaitingForExchangeOver));
        commandList.Add(new TutorialData.Command(string.Empty, TutorialData.Command.CommandType.ClickCom, "UIFormationCompiled", "Mask/BG/BG/panels/formationBG/changeBtn", GetFingerTipes("LOC_TUTORIAL_TAP_054")));
        commandList.Add(new TutorialData.Command(string.Empty, TutorialData.Command.CommandType.Story, Dialog_Formation_Start + 9, Dialog_Formation_Start + 10));
        //Section 2：设置其它站位
        commandList.Add(new TutorialData.Command(string.Empty, TutorialData.Command.CommandType.Custom, CustomAction.SetOtherFormation));
        //Section 3：进入城镇
        commandList.Add(new TutorialData.Command(string.Empty, TutorialData.Command.CommandType.Story, Dialog_Formation_Start + 11, Dialog_Formation_End));
        commandList.Add(new TutorialData.Command(string.Empty, TutorialData.Command.CommandType.Custom, CustomAction.GoToCity));
    }

    protected override bool IsTriggerMatch()
    {
        // The tutorial triggers only while the active scene has this exact name.
        return SceneManager.GetActiveScene().name.Equals("main_1_xiaoguai");
    }

    /// <summary>
    /// The base handling runs first. Each Custom branch then calls NextStep itself, except
    /// WaitingForExchangeOver, which leaves that call to its coroutine.
    /// </summary>
    protected override void OnGotoCommand(TutorialData.Command command)
    {
        base.OnGotoCommand(command);
        if (command.commandType == TutorialData.Command.CommandType.Custom)
        {
            CustomAction customAction = (CustomAction)command.args[0];
            switch (customAction)
            {
                case CustomAction.WaitingForExchangeOver:
                    m_GoAnimTutorial = UIRootScript.InstallUIPrefab("UI/Tutorial/TapChangeFormation");
                    // The coroutine runs on the LegendRoot instance. NextStep is not called in
                    // this branch, so the queue stays on this command until the coroutine sees the
                    // flag.
                    LegendRoot.GetInstance().StartCoroutine(WaitingForExchangeOver());
                    break;
                case CustomAction.SetOtherFormation:
                    {
                        GameObject obj = Libra.Unity.UI.UIRootScript.InstallUIPrefab("UI/Tutorial/TutorialMask");
                        // Set before the mask timer starts, so the UI can act on the flag while
                        // the mask is still covering it.
                        UIFormationCompiled.CheatSetOneChar = true;
                        // The mask is removed 0.8 seconds after Time.time through a callback that
                        // captures the local obj. NextStep below runs at once, so the next dialog
                        // starts under the mask.
                        LegendRoot.GetInstance().DoWaitForTime(Time.time, 0.8f, () =>
                        {
                            UIRootScript.UninstallUIPrefab(obj);
                        });

                        NextStep();
                        break;
                    }
                case CustomAction.GoToCity:
                    LegendRoot.GetInstance().GotoCity();
                    NextStep();
                    break;
            }
        }
    }

    private IEnumerator WaitingForExchangeOver()
    {
        // Checks the flag once per frame; yield return 0 resumes the coroutine on the next frame.
        while (!UIFormationCompiled.ExchangeCharOver)
        {
            yield return 0;
        }
        // The hint is removed and the reference cleared before NextStep, so later steps see no
        // hint object.
        UIRootScript.UninstallUIPrefab(m_GoAnimTutorial);
        m_GoAnimTutorial = null;
        NextStep();
    }

    /// <summary>
    /// Uses the same cleanup as the coroutine: remove the hint, clear the field, call NextStep. The
    /// index argument is ignored.
    /// </summary>
    void SelectAction(int index)
    {
        UIRootScript.UninstallUIPrefab(m_GoAnimTutorial);
        m_GoAnimTutorial = null;
        NextStep();
    }

    /// <summary>
    /// Same cleanup as SelectAction; both touch indices are ignored.
    /// </summary>
    private void ChangeAction(int indexTouch, int indexSwitched)
    {
        UIRootScript.UninstallUIPrefab(m_GoAnimTutorial);
        m_GoAnimTutorial = null;
        NextStep();
    }
}
