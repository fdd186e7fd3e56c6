/*
 * Scripts the second character-growth tutorial. It swaps in a prepared player, leaves the current
 * map back to main_1_xiaoguai, and opens a character from the menu. It then walks through plus-up
 * and enchant-up before backing out of every panel it opened. Guidance text comes from
 * BuildGuideDialogStr conversations. Every open or close is paired with a WaitUI, so each click
 * targets the panel expected on screen. The queue is filled once in OnStart and ends after the EDU
 * list has closed.
 */
using Libra.Unity;
using UnityEngine;
using UnityEngine.SceneManagement;
using com.tellaren.legend.net.protocol;

public class CharacterEDU2Tutorial : LegendTutorial
{
    public CharacterEDU2Tutorial() : base(TutorialType.CharacterEDU2, false)
    {

    }


    public override void OnStart()
    {
        base.OnStart();
        var pPlayer = TutorialManagerHelper.BuildCharacterEDU2Player();
        // Swapped in before the formation call so that call runs against the prepared player.
        GameData.GetInstance().Player = pPlayer;
        GameData.GetInstance().SetDataToTempInFormationChars();

        // Unlike the forge tutorial, the Btn_Esc return click is queued without checking the
        // active scene.
        commandList.Add(new TutorialData.Command(string.Empty, TutorialData.Command.CommandType.WaitForScreenFadeout));

        //点击返回
        commandList.Add(new TutorialData.Command(string.Empty, TutorialData.Command.CommandType.ClickCom, "HUDCityStateBar", "Mask/BG/UIMapFunction/Btn_Esc", GetFingerTipes("LOC_TUTORIAL_TAP_019")));
        // The scene load and then the fade must both finish before the menu toggle on the city HUD
        // is clicked.
        commandList.Add(new TutorialData.Command(string.Empty, TutorialData.Command.CommandType.WaitScene, "main_1_xiaoguai"));
        commandList.Add(new TutorialData.Command(string.Empty, TutorialData.Command.CommandType.WaitForScreenFadeout));
        commandList.Add(new TutorialData.Command(string.Empty, TutorialData.Command.CommandType.ClickCom, "HUDCityStateBar",
            "Mask/BG/HUDCityFunction/FunctionButtons/Tgle_Menu/Img_Icon", GetFingerTipes("LOC_TUTORIAL_TAP_020")));

        // A 0.6 s pause between the menu toggle and the Btn_Character click inside Anim_MenuList.
        commandList.Add(new TutorialData.Command(string.Empty, TutorialData.Command.CommandType.WaitTime, 0.6f));

        commandList.Add(new TutorialData.Command(string.Empty, TutorialData.Command.CommandType.ClickCom, "HUDCityStateBar",
            "Mask/BG/HUDCityFunction/FunctionButtons/Anim_MenuList/Btn_Character/Img_Icon", GetFingerTipes("LOC_TUTORIAL_TAP_021")));

        commandList.Add(new TutorialData.Command(string.Empty, TutorialData.Command.CommandType.WaitUI, "UICharacterEDUList", true));

        commandList.Add(new TutorialData.Command(string.Empty, TutorialData.Command.CommandType.WaitTime, 0.6f));

        commandList.Add(new TutorialData.Command(string.Empty, TutorialData.Command.CommandType.ClickCom, "UICharacterEDUList",
            "Mask/BG/BG/Panel/Mask_Character/Viewport/CharacterLayout/T_1", GetFingerTipes("LOC_TUTORIAL_TAP_022")));

        commandList.Add(new TutorialData.Command(string.Empty, TutorialData.Command.CommandType.WaitUI, "UICharacterEDU", true));


        commandList.Add(new TutorialData.Command(string.Empty, TutorialData.Command.CommandType.WaitTime, 0.6f));
        commandList.Add(new TutorialData.Command(string.Empty, TutorialData.Command.CommandType.Dialog,
            BuildGuideDialogStr("LOC_TUTORIAL_CONVERSATION_037")));
        // Plus-up comes first; the panel wait after the click holds the next dialog until
        // UICharacterPlusUp is open.
        commandList.Add(new TutorialData.Command(string.Empty, TutorialData.Command.CommandType.ClickCom, "UICharacterEDU",
            "Mask/BG/Menu_Ability/Pnl_CharaceterPowerUp/Btn_PlusUp", GetFingerTipes("LOC_TUTORIAL_TAP_030")));

        commandList.Add(new TutorialData.Command(string.Empty, TutorialData.Command.CommandType.WaitUI, "UICharacterPlusUp", true));
        commandList.Add(new TutorialData.Command(string.Empty, TutorialData.Command.CommandType.Dialog,
            BuildGuideDialogStr("LOC_TUTORIAL_CONVERSATION_038")));

        commandList.Add(new TutorialData.Command(string.Empty, TutorialData.Command.CommandType.ClickCom, "UICharacterPlusUp",
            "Mask/Pnl_CharacterControl/Btn_Confirm", GetFingerTipes("LOC_TUTORIAL_TAP_032")));

        commandList.Add(new TutorialData.Command(string.Empty, TutorialData.Command.CommandType.WaitUI, "UICharacterPlusUpFinish", true));

        // Four seconds on the result panel before its confirm is pointed at.
        commandList.Add(new TutorialData.Command(string.Empty, TutorialData.Command.CommandType.WaitTime, 4f));

        commandList.Add(new TutorialData.Command(string.Empty, TutorialData.Command.CommandType.ClickCom, "UICharacterPlusUpFinish",
            "Mask/BG/Btn_Confirm", GetFingerTipes("LOC_TUTORIAL_TAP_033")));

        commandList.Add(new TutorialData.Command(string.Empty, TutorialData.Command.CommandType.WaitUI, "UICharacterPlusUpFinish", false));
        commandList.Add(new TutorialData.Command(string.Empty, TutorialData.Command.CommandType.Dialog,
            BuildGuideDialogStr("LOC_TUTORIAL_CONVERSATION_039")));
        // After the result panel closes, the back button of UICharacterPlusUp is clicked, and its
        // close is awaited before enchant-up is opened from UICharacterEDU.
        commandList.Add(new TutorialData.Command(string.Empty, TutorialData.Command.CommandType.ClickCom, "UICharacterPlusUp",
            "Mask/Btn_Back", GetFingerTipes("LOC_TUTORIAL_TAP_034")));
        commandList.Add(new TutorialData.Command(string.Empty, TutorialData.Command.CommandType.WaitUI, "UICharacterPlusUp", false));


        commandList.Add(new TutorialData.Command(string.Empty, TutorialData.Command.CommandType.ClickCom, "UICharacterEDU",
            "Mask/BG/Menu_Ability/Pnl_CharaceterPowerUp/Btn_EnchantUp", GetFingerTipes("LOC_TUTORIAL_TAP_035")));

        commandList.Add(new TutorialData.Command(string.Empty, TutorialData.Command.CommandType.WaitUI, "UICharacterEnchantUp", true));
        commandList.Add(new TutorialData.Command(string.Empty, TutorialData.Command.CommandType.Dialog,
            BuildGuideDialogStr("LOC_TUTORIAL_CONVERSATION_040")));
        // Selects the first entry of the enchant list, then confirm, then waits one second before
        // the next dialog.
        commandList.Add(new TutorialData.Command(string.Empty, TutorialData.Command.CommandType.ClickCom, "UICharacterEnchantUp",
            "Mask/Pnl_Right/Frame/Mask/Viewport/CharacterLayout/T_1", GetFingerTipes("LOC_TUTORIAL_TAP_036")));

        commandList.Add(new TutorialData.Command(string.Empty, TutorialData.Command.CommandType.ClickCom, "UICharacterEnchantUp",
            "Mask/Pnl_Right/Btn_Confirm", GetFingerTipes("LOC_TUTORIAL_TAP_037")));

        commandList.Add(new TutorialData.Command(string.Empty, TutorialData.Command.CommandType.WaitTime, 1f));
        commandList.Add(new TutorialData.Command(string.Empty, TutorialData.Command.CommandType.Dialog,
            BuildGuideDialogStr("LOC_TUTORIAL_CONVERSATION_041")));
        commandList.Add(new TutorialData.Command(string.Empty, TutorialData.Command.CommandType.ClickCom, "UICharacterEnchantUp",
            "Mask/BtnBack", GetFingerTipes("LOC_TUTORIAL_TAP_038")));

        commandList.Add(new TutorialData.Command(string.Empty, TutorialData.Command.CommandType.WaitUI, "UICharacterEnchantUp", false));

        // Backing out runs in reverse order of opening: enchant-up, then UICharacterEDU, then
        // UICharacterEDUList, with each close awaited before the next click.
        commandList.Add(new TutorialData.Command(string.Empty, TutorialData.Command.CommandType.ClickCom, "UICharacterEDU",
            "Mask/BG/Btn_Esc", GetFingerTipes("LOC_TUTORIAL_TAP_039")));

        commandList.Add(new TutorialData.Command(string.Empty, TutorialData.Command.CommandType.WaitUI, "UICharacterEDU", false));

        commandList.Add(new TutorialData.Command(string.Empty, TutorialData.Command.CommandType.ClickCom, "UICharacterEDUList",
            "Mask/Btn_Esc", GetFingerTipes("LOC_TUTORIAL_TAP_040")));

        // The last queued command, so the script finishes once the list has closed.
        commandList.Add(new TutorialData.Command(string.Empty, TutorialData.Command.CommandType.WaitUI, "UICharacterEDUList", false));

    }

    protected override bool IsTriggerMatch()
    {
        // Reports no match in any scene.
        return false;
    }
}
