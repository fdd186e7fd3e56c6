/*
 * Guides the player through a gacha draw. OnStart builds the command list from SkipToDrawCard,
 * from whether gachaCount has key 1, and from GameData.isFirstEnter. OnGotoCommand runs the Custom
 * steps: scene changes advance at once and leave the waiting to WaitScene entries, while the
 * animation and character-selection waits run as coroutines on LegendRoot that call NextStep when
 * done. Every path ends with the animation wait, a one-second pause, a story entry and the move to
 * the city.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using Libra.Unity.UI;
using UnityEngine.SceneManagement;
using com.tellaren.legend.net.protocol;

public class DrawCardTutorial : LegendTutorial
{
    enum CustomAction
    {
        GoToGacha,
        WaitingForAnimation,
        GotoSelectMainCharacter,
        WaitForSelectMainChar,
        GoToCity
    }

    public DrawCardTutorial()
        : base(TutorialType.DrawCard)
    {
        
    }

    /// <summary>
    /// The server player is put into GameData before gachaCount is read, so the first-draw check
    /// uses that player.
    /// </summary>
    public override void OnStart()
    {
        base.OnStart();

        GameData.GetInstance().Player = TutorialManagerHelper.ServerPlayer;

        // When SkipToDrawCard is set, no move to the gacha scene is queued and the list starts at
        // the draw steps.
        if (!SkipToDrawCard)
        {
            commandList.Add(new TutorialData.Command(string.Empty, TutorialData.Command.CommandType.Custom, (int)CustomAction.GoToGacha));
            commandList.Add(new TutorialData.Command(string.Empty, TutorialData.Command.CommandType.WaitScene, "Level_zhaohuan2_new"));
            commandList.Add(new TutorialData.Command(string.Empty, TutorialData.Command.CommandType.WaitForScreenFadeout));
        }

        // A missing key 1 takes the longer path. Example with isFirstEnter true and no skip: gacha
        // scene, opening story, character selection and return, story End+1, step draw button,
        // animation wait, story End+2, the Legacy draw button, then the shared tail.
        if (!GameData.GetInstance().Player.gachaCount.ContainsKey(1))
        {
            //首次抽卡
            if (!SkipToDrawCard)
            {
                commandList.Add(new TutorialData.Command(string.Empty, TutorialData.Command.CommandType.Story, Dialog_ZhaoHuan_Start, Dialog_ZhaoHuan_End));
            }


            if (GameData.GetInstance().isFirstEnter)
            {
                commandList.Add(new TutorialData.Command(string.Empty, TutorialData.Command.CommandType.Custom, (int)CustomAction.GotoSelectMainCharacter));
                commandList.Add(new TutorialData.Command(string.Empty, TutorialData.Command.CommandType.WaitScene, "juesexuanze"));
                commandList.Add(new TutorialData.Command(string.Empty, TutorialData.Command.CommandType.WaitTime, 1f));
                commandList.Add(new TutorialData.Command(string.Empty, TutorialData.Command.CommandType.Custom, (int)CustomAction.WaitForSelectMainChar));
            }
            
            // Story entries after the opening range pass the same value twice: End+1 here, then
            // End+2 and End+3, each a single entry past the range.
            commandList.Add(new TutorialData.Command(string.Empty, TutorialData.Command.CommandType.Story, Dialog_ZhaoHuan_End+1,Dialog_ZhaoHuan_End+1));
            commandList.Add(new TutorialData.Command(string.Empty, TutorialData.Command.CommandType.ClickCom, "UIGacha", "Mask/BG/Panel_Gacha/Pnl_Detail/PlayLayout/Btn_GachaStep", GetFingerTipes("LOC_TUTORIAL_TAP_042")));
            commandList.Add(new TutorialData.Command(string.Empty, TutorialData.Command.CommandType.Custom, (int)CustomAction.WaitingForAnimation));
            commandList.Add(new TutorialData.Command(string.Empty, TutorialData.Command.CommandType.Story, Dialog_ZhaoHuan_End+2, Dialog_ZhaoHuan_End+2));
            commandList.Add(new TutorialData.Command(string.Empty, TutorialData.Command.CommandType.ClickCom, "UIGacha", "Legacy/Btn_Gacha", GetFingerTipes("LOC_TUTORIAL_TAP_042")));
        }
        else
        {
            // An existing key 1 skips the opening story and the selection detour, and shows only
            // story End+2 and the step draw button.
            commandList.Add(new TutorialData.Command(string.Empty, TutorialData.Command.CommandType.Story, Dialog_ZhaoHuan_End + 2, Dialog_ZhaoHuan_End + 2));
            commandList.Add(new TutorialData.Command(string.Empty, TutorialData.Command.CommandType.ClickCom, "UIGacha", "Mask/BG/Panel_Gacha/Pnl_Detail/PlayLayout/Btn_GachaStep", GetFingerTipes("LOC_TUTORIAL_TAP_042")));
        }
        commandList.Add(new TutorialData.Command(string.Empty, TutorialData.Command.CommandType.Custom, (int)CustomAction.WaitingForAnimation));
        commandList.Add(new TutorialData.Command(string.Empty, TutorialData.Command.CommandType.WaitTime ,1f));
        commandList.Add(new TutorialData.Command(string.Empty, TutorialData.Command.CommandType.Story, Dialog_ZhaoHuan_End + 3, Dialog_ZhaoHuan_End + 3));

        commandList.Add(new TutorialData.Command(string.Empty, TutorialData.Command.CommandType.Custom, (int)CustomAction.GoToCity));
    }

    protected override bool IsTriggerMatch()
    {
        return true;
    }

    protected override void OnGotoCommand(TutorialData.Command command)
    {
        base.OnGotoCommand(command);

        if (command.commandType == TutorialData.Command.CommandType.Custom)
        {
            CustomAction action = (CustomAction)command.args[0];
            switch (action)
            {
                case CustomAction.GoToGacha:
                    LegendRoot.GetInstance().GotoGacha();

                    NextStep();
                    break;
                case CustomAction.WaitingForAnimation:
                    LegendRoot.GetInstance().StartCoroutine(StartToWait());
                    break;
                case CustomAction.GotoSelectMainCharacter:
                    // isFirstEnter is checked again when the step runs. When it is false, only
                    // NextStep is called.
                    if (GameData.GetInstance().isFirstEnter)
                    {
                        LegendRoot.GetInstance().GotoSelectMainCharacter();
                    }
                    NextStep();
                    break;
                case CustomAction.WaitForSelectMainChar:
                    LegendRoot.GetInstance().StartCoroutine(WaitForSelectMainCharFinish());
                    break;
                case CustomAction.GoToCity:
                    LegendRoot.GetInstance().GotoCity();
                    NextStep();
                    break;
                default:
                    break;
            }
        }
    }

    /// <summary>
    /// Polls each frame until the gacha scene is active again after character selection, then
    /// advances.
    /// </summary>
    IEnumerator WaitForSelectMainCharFinish()
    {
        while (!SceneManager.GetActiveScene().name.Equals("Level_zhaohuan2_new"))
        {
            yield return 0;
        }
		NextStep();
    }

    /// <summary>
    /// The first loop waits for the draw animation to begin and the second for it to end. Without
    /// the first loop, a check made right after the button tap could find no animation yet and
    /// advance too early.
    /// </summary>
    IEnumerator StartToWait()
    {
        while (!UIDrawCardBase.IsInDrawCardAnimation)
        {
            yield return 0;
        }
        while (UIDrawCardBase.IsInDrawCardAnimation)
        {
            yield return 0;
        }
        NextStep();
    }
}
