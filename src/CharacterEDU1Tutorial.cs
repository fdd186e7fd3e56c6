/*
 * Scripts the character-growth tutorial, which can only match while main_1_xiaoguai is the active
 * scene. It swaps in a prepared player, then queues story scenes and highlighted clicks that walk
 * through levelling a character up, evolving it and spending plus-up points. Story steps play
 * consecutive ranges of dialogue entries counted from two base offsets. Each panel change is
 * paired with a WaitUI, so the following click only runs once the expected panel has opened or
 * closed. OnStart sets a character sort index that OnEnd resets to zero, and OnGotoCommand
 * advances past the custom step it recognises.
 */
using System;
using Libra.Unity;
using UnityEngine;
using UnityEngine.SceneManagement;
using com.tellaren.legend.net.protocol;
using LitJson;

public class CharacterEDU1Tutorial : LegendTutorial
{


    public CharacterEDU1Tutorial() : base(TutorialType.CharacterEDU1, false)
    {

    }


    public override void OnStart()
    {
        base.OnStart();
        var pPlayer = TutorialManagerHelper.BuildCharacterEDU1Player();
        // The player is swapped first, so the formation call after it runs against the prepared
        // player.
        GameData.GetInstance().Player = pPlayer;
        GameData.GetInstance().SetDataToTempInFormationChars();
        // Held at 3 for the tutorial's run and put back to 0 in OnEnd.
        PlayerData.GetInstance().LastCharacterSortIndex = 3;
        // Story ranges from Dialog_Edu_Start run on without gaps: +0 to +2 here, then +3 to +5, +6
        // alone, and +7 to +8. Equal bounds name a single entry.
        commandList.Add(new TutorialData.Command(string.Empty, TutorialData.Command.CommandType.Story, Dialog_Edu_Start, Dialog_Edu_Start + 2));

        commandList.Add(new TutorialData.Command(string.Empty, TutorialData.Command.CommandType.ClickCom, "HUDCityStateBar",
            "Mask/BG/HUDCityFunction/FunctionButtons/Tgle_Menu/Img_Icon", GetFingerTipes("LOC_TUTORIAL_TAP_020")));

        // A 0.6 s pause between the menu toggle and the Btn_Character click inside Anim_MenuList.
        commandList.Add(new TutorialData.Command(string.Empty, TutorialData.Command.CommandType.WaitTime, 0.6f));

        commandList.Add(new TutorialData.Command(string.Empty, TutorialData.Command.CommandType.Story, Dialog_Edu_Start + 3, Dialog_Edu_Start + 5));

        commandList.Add(new TutorialData.Command(string.Empty, TutorialData.Command.CommandType.ClickCom, "HUDCityStateBar",
            "Mask/BG/HUDCityFunction/FunctionButtons/Anim_MenuList/Btn_Character/Img_Icon", GetFingerTipes("LOC_TUTORIAL_TAP_021")));

        commandList.Add(new TutorialData.Command(string.Empty, TutorialData.Command.CommandType.WaitUI, "UICharacterEDUList", true));

        commandList.Add(new TutorialData.Command(string.Empty, TutorialData.Command.CommandType.WaitTime, 0.6f));

        // T_1 is the first slot in the character layout, and its UICharacterEDU panel is awaited
        // next.
        commandList.Add(new TutorialData.Command(string.Empty, TutorialData.Command.CommandType.ClickCom, "UICharacterEDUList",
            "Mask/BG/BG/Panel/Mask_Character/Viewport/CharacterLayout/T_1", GetFingerTipes("LOC_TUTORIAL_TAP_022")));

        commandList.Add(new TutorialData.Command(string.Empty, TutorialData.Command.CommandType.WaitUI, "UICharacterEDU", true));


        commandList.Add(new TutorialData.Command(string.Empty, TutorialData.Command.CommandType.WaitTime, 0.6f));

        commandList.Add(new TutorialData.Command(string.Empty, TutorialData.Command.CommandType.Story, Dialog_Edu_Start + 6, Dialog_Edu_Start + 6));

        commandList.Add(new TutorialData.Command(string.Empty, TutorialData.Command.CommandType.ClickCom, "UICharacterEDU",
            "Mask/BG/Menu_Ability/Pnl_CharaceterPowerUp/Btn_LvUp", GetFingerTipes("LOC_TUTORIAL_TAP_023")));

        commandList.Add(new TutorialData.Command(string.Empty, TutorialData.Command.CommandType.WaitUI, "UICharacterLevelUp", true));

        commandList.Add(new TutorialData.Command(string.Empty, TutorialData.Command.CommandType.Story, Dialog_Edu_Start + 7, Dialog_Edu_Start + 8));

        // Picks the first entry in the level-up list; the buy and confirm clicks that follow carry
        // an empty finger tip.
        commandList.Add(new TutorialData.Command(string.Empty, TutorialData.Command.CommandType.ClickCom, "UICharacterLevelUp",
            "Mask/Pnl_Right/Frame/Mask/Viewport/CharacterLayout/T_1", GetFingerTipes("LOC_TUTORIAL_TAP_024")));

        // Clicks the buy button of UIBuyMultipleGoods before the level-up confirm.
        commandList.Add(new TutorialData.Command(string.Empty, TutorialData.Command.CommandType.ClickCom, "UIBuyMultipleGoods",
            "Mask/BG/BG/ChestPanel/Buy_Btn", ""));


        commandList.Add(new TutorialData.Command(string.Empty, TutorialData.Command.CommandType.ClickCom, "UICharacterLevelUp",
            "Mask/Pnl_Right/Btn_Confirm", ""));

        // A one-second pause after confirm, before the second story block, which starts a new
        // range at Dialog_Edu_LevelUp.
        commandList.Add(new TutorialData.Command(string.Empty, TutorialData.Command.CommandType.WaitTime, 1f));

        commandList.Add(new TutorialData.Command(string.Empty, TutorialData.Command.CommandType.Story, Dialog_Edu_LevelUp, Dialog_Edu_LevelUp + 1));

        //返回
        commandList.Add(new TutorialData.Command(string.Empty, TutorialData.Command.CommandType.ClickCom, "UICharacterLevelUp",
            "Mask/BtnBack", GetFingerTipes("LOC_TUTORIAL_TAP_026")));

        // Each back click is followed by a wait for that panel to close, so the next click lands
        // on UICharacterEDU.
        commandList.Add(new TutorialData.Command(string.Empty, TutorialData.Command.CommandType.WaitUI, "UICharacterLevelUp", false));

        //进化
        commandList.Add(new TutorialData.Command(string.Empty, TutorialData.Command.CommandType.ClickCom, "UICharacterEDU",
            "Mask/BG/Menu_Ability/Pnl_HeroControll/Btn_Evolve", GetFingerTipes("LOC_TUTORIAL_TAP_027")));

        commandList.Add(new TutorialData.Command(string.Empty, TutorialData.Command.CommandType.WaitUI, "UICharacterEvolve", true));

        commandList.Add(new TutorialData.Command(string.Empty, TutorialData.Command.CommandType.Story, Dialog_Edu_LevelUp + 2, Dialog_Edu_LevelUp + 3));

        commandList.Add(new TutorialData.Command(string.Empty, TutorialData.Command.CommandType.ClickCom, "UICharacterEvolve",
            "Mask/Pnl_Right/Btn_Confirm", GetFingerTipes("LOC_TUTORIAL_TAP_028")));

        // Waits for the result panel, then 1.5 s more before its confirm button is pointed at.
        commandList.Add(new TutorialData.Command(string.Empty, TutorialData.Command.CommandType.WaitUI, "UICharacterEvolveFinish", true));

        commandList.Add(new TutorialData.Command(string.Empty, TutorialData.Command.CommandType.WaitTime, 1.5f));

        commandList.Add(new TutorialData.Command(string.Empty, TutorialData.Command.CommandType.ClickCom, "UICharacterEvolveFinish",
            "Mask/BG/Btn_Confirm", GetFingerTipes("LOC_TUTORIAL_TAP_028")));

        commandList.Add(new TutorialData.Command(string.Empty, TutorialData.Command.CommandType.WaitUI, "UICharacterEvolveFinish", false));

        // LevelUp ranges run +0 to +1, +2 to +3, +4 here, +5 to +6, +7 to +8, then +9 up to
        // Dialog_Edu_LevelUpEnd.
        commandList.Add(new TutorialData.Command(string.Empty, TutorialData.Command.CommandType.Story, Dialog_Edu_LevelUp + 4, Dialog_Edu_LevelUp + 4));

        //返回进化
        commandList.Add(new TutorialData.Command(string.Empty, TutorialData.Command.CommandType.ClickCom, "UICharacterEvolve",
            "Mask/BtnBack", GetFingerTipes("LOC_TUTORIAL_TAP_029")));

        commandList.Add(new TutorialData.Command(string.Empty, TutorialData.Command.CommandType.WaitUI, "UICharacterEvolve", false));

        //升级加点
        commandList.Add(new TutorialData.Command(string.Empty, TutorialData.Command.CommandType.Story, Dialog_Edu_LevelUp + 5, Dialog_Edu_LevelUp + 6));

        commandList.Add(new TutorialData.Command(string.Empty, TutorialData.Command.CommandType.ClickCom, "UICharacterEDU",
            "Mask/BG/Menu_Ability/Pnl_CharaceterPowerUp/Btn_PlusUp", GetFingerTipes("LOC_TUTORIAL_TAP_030")));

        commandList.Add(new TutorialData.Command(string.Empty, TutorialData.Command.CommandType.WaitUI, "UICharacterPlusUp", true));

        commandList.Add(new TutorialData.Command(string.Empty, TutorialData.Command.CommandType.Story, Dialog_Edu_LevelUp + 7, Dialog_Edu_LevelUp + 8));

        commandList.Add(new TutorialData.Command(string.Empty, TutorialData.Command.CommandType.ClickCom, "UICharacterPlusUp",
            "Mask/Pnl_CharacterControl/Btn_Confirm", GetFingerTipes("LOC_TUTORIAL_TAP_032")));

        commandList.Add(new TutorialData.Command(string.Empty, TutorialData.Command.CommandType.WaitUI, "UICharacterPlusUpFinish", true));

        // A four-second wait after the plus-up result panel opens, before its confirm click.
        commandList.Add(new TutorialData.Command(string.Empty, TutorialData.Command.CommandType.WaitTime, 4f));

        commandList.Add(new TutorialData.Command(string.Empty, TutorialData.Command.CommandType.ClickCom, "UICharacterPlusUpFinish",
            "Mask/BG/Btn_Confirm", GetFingerTipes("LOC_TUTORIAL_TAP_033")));

        commandList.Add(new TutorialData.Command(string.Empty, TutorialData.Command.CommandType.WaitUI, "UICharacterPlusUpFinish", false));

        // Closes the tutorial with the last range, from +9 to Dialog_Edu_LevelUpEnd.
        commandList.Add(new TutorialData.Command(string.Empty, TutorialData.Command.CommandType.Story, Dialog_Edu_LevelUp + 9, Dialog_Edu_LevelUpEnd));
    }

    protected override void OnGotoCommand(TutorialData.Command command)
    {
        base.OnGotoCommand(command);
        if (command.commandType == TutorialData.Command.CommandType.Custom)
        {
            // args[0] is the CustomAction queued with the command.
            var commandType = (CustomAction)command.args[0];
            switch (commandType)
            {
                case CustomAction.GoToCity:
                    LegendRoot.GetInstance().GotoCity();
                    // NextStep runs only inside the GoToCity case, so a custom value without a
                    // case does not advance the tutorial.
                    NextStep();
                    break;
            }
        }
    }

    protected override bool IsTriggerMatch()
    {
        // True only while main_1_xiaoguai is the active scene, where the queued HUDCityStateBar
        // clicks begin.
        return SceneManager.GetActiveScene().name.Equals("main_1_xiaoguai");
    }

    public override void OnEnd()
    {
        base.OnEnd();
        // Resets the sort index that OnStart set to 3.
        PlayerData.GetInstance().LastCharacterSortIndex = 0;
    }
    enum CustomAction
    {
        GoToCity,
    }
}
