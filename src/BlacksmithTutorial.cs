/*
 * Drives the forging tutorial. On start it swaps in a prepared smithy player and queues a scripted
 * list of commands. These walk the user from the city scene into the forge scene, through picking
 * an item and a material, and on to forging it. The queue is built once in OnStart, and
 * OnGotoCommand runs each custom step as it is reached. OnEnd puts the server player back, so the
 * prepared player is only in place between those two calls. Grid slot paths are worked out from
 * the prepared player's item list while the queue is built, not from what is on screen later.
 */
using System;
using Libra.Unity;
using UnityEngine;
using UnityEngine.SceneManagement;
using com.tellaren.legend.net.protocol;
using g.formula;

public class BlacksmithTutorial : LegendTutorial
{
    /// <summary>
    /// Evaluated once per instance, in the constructor, from the forge unlock-level formula.
    /// </summary>
    private int m_UnlockLevel;

    public BlacksmithTutorial() : base(TutorialType.Blacksmith, false)
    {
        m_UnlockLevel = GFormula.runIntFormula(ConstantData.Frm_Forge_Unlock_Level);
    }


    public override void OnStart()
    {
        base.OnStart();
        // Replaces the global player before anything is queued, so the item list read further down
        // comes from the prepared player rather than the server one; OnEnd restores it.
        GameData.GetInstance().Player = TutorialManagerHelper.BuildSmithyPlayer();

        // The return-to-city steps are only queued when the tutorial starts outside
        // main_1_xiaoguai; started inside it, the list begins straight at the camera move.
        if (!SceneManager.GetActiveScene().name.Equals("main_1_xiaoguai"))
        {
            commandList.Add(new TutorialData.Command(string.Empty, TutorialData.Command.CommandType.WaitForScreenFadeout));
            commandList.Add(new TutorialData.Command(string.Empty, TutorialData.Command.CommandType.WaitTime, 0.3f));
            commandList.Add(new TutorialData.Command(string.Empty, TutorialData.Command.CommandType.Dialog, BuildGuideDialogStr("LOC_TUTORIAL_CONVERSATION_046")));
            //点击返回
            commandList.Add(new TutorialData.Command(string.Empty, TutorialData.Command.CommandType.ClickCom, "HUDCityStateBar", "Mask/BG/UIMapFunction/Btn_Esc", GetFingerTipes("LOC_TUTORIAL_TAP_043")));
            // Later steps run only after main_1_xiaoguai is the active scene and its fade has
            // ended.
            commandList.Add(new TutorialData.Command(string.Empty, TutorialData.Command.CommandType.WaitScene, "main_1_xiaoguai"));
            commandList.Add(new TutorialData.Command(string.Empty, TutorialData.Command.CommandType.WaitForScreenFadeout));
        }

        // Handled in OnGotoCommand, which places the camera before the Smithy building click.
        commandList.Add(new TutorialData.Command(string.Empty, TutorialData.Command.CommandType.Custom, CustomAction.MoveToBlacksmith));

        commandList.Add(new TutorialData.Command(string.Empty, TutorialData.Command.CommandType.ClickBuilding, "Smithy", GetFingerTipes("LOC_TUTORIAL_TAP_044")));
        commandList.Add(new TutorialData.Command(string.Empty, TutorialData.Command.CommandType.WaitScene, "Level_duanzaotai"));
        commandList.Add(new TutorialData.Command(string.Empty, TutorialData.Command.CommandType.WaitForScreenFadeout));
        commandList.Add(new TutorialData.Command(string.Empty, TutorialData.Command.CommandType.Dialog, 
            BuildGuideDialogStr("LOC_TUTORIAL_CONVERSATION_047","LOC_TUTORIAL_CONVERSATION_048")));
        var itemList = GameData.GetInstance().GetSimthyItemList();
        BaseTxtItemData target = null;
        // lastIndex is the 1-based slot of the target among entries whose materials are enough;
        // entries without enough materials are not counted. Example: [A enough, B short,
        // SmithyLoot enough] gives A → 2, B skipped, SmithyLoot breaks with lastIndex 2, so the
        // path ends in T_2.
        var lastIndex = 1;
        for (int i = 0; i < itemList.Count; i++)
        {
            if (itemList[i].makeUpData.isMaterialEnough)
            {
                if (itemList[i].itemid == TutorialManagerHelper.SmithyLoot)
                {
                    // The target must be found here, since its material data is read further down
                    // to pick the material row.
                    target = itemList[i];
                    break;
                }
                lastIndex++;
            }
            
        }
        commandList.Add(new TutorialData.Command(string.Empty, TutorialData.Command.CommandType.ClickCom, "UISmithy", 
            "Mask/BG/HideWhenForge/Pnl_Equipment/Frame/Viewport/ItemGrid/T_" + lastIndex, GetFingerTipes("LOC_TUTORIAL_TAP_045")));

        commandList.Add(new TutorialData.Command(string.Empty, TutorialData.Command.CommandType.WaitTime,0.1f));
        commandList.Add(new TutorialData.Command(string.Empty, TutorialData.Command.CommandType.ClickCom, "UISmithy",
            "Mask/BG/Pnl_Material/Icon_Material3", GetFingerTipes("LOC_TUTORIAL_TAP_048")));


        // Waits for the material picker to open so the row click below targets that panel.
        commandList.Add(new TutorialData.Command(string.Empty, TutorialData.Command.CommandType.WaitUI, "UISmithySelectMaterial", true));

        // The row suffix is the target's material count; a count of 3 gives T_3.
        var matRowIndex = target.makeUpData.ItemMaterial.GetCount();
        commandList.Add(new TutorialData.Command(string.Empty, TutorialData.Command.CommandType.ClickCom, "UISmithySelectMaterial",
            "Mask/BG/BG/Pnl_ItemGroup/ScrollRect/Viewport/ItemGrid/T_" + matRowIndex, GetFingerTipes("LOC_TUTORIAL_TAP_049")));
        
        commandList.Add(new TutorialData.Command(string.Empty, TutorialData.Command.CommandType.ClickCom, "UISmithySelectMaterial",
            "Mask/BG/BG/Btn_Confirm", GetFingerTipes("LOC_TUTORIAL_TAP_050")));
        
        // Waits until the picker closes before the dialog and the forge button, which sit on
        // UISmithy.
        commandList.Add(new TutorialData.Command(string.Empty, TutorialData.Command.CommandType.WaitUI, "UISmithySelectMaterial", false));
        commandList.Add(new TutorialData.Command(string.Empty, TutorialData.Command.CommandType.Dialog,
            BuildGuideDialogStr("LOC_TUTORIAL_CONVERSATION_064")));
        commandList.Add(new TutorialData.Command(string.Empty, TutorialData.Command.CommandType.ClickCom, "UISmithy",
            "Mask/BG/HideWhenForge/Pnl_Equipment/Btn_Forge", GetFingerTipes("LOC_TUTORIAL_TAP_046")));
        commandList.Add(new TutorialData.Command(string.Empty, TutorialData.Command.CommandType.WaitUI, "UISmithyFinish", true));
        commandList.Add(new TutorialData.Command(string.Empty, TutorialData.Command.CommandType.WaitTime, 1.5f));
        commandList.Add(new TutorialData.Command(string.Empty, TutorialData.Command.CommandType.Dialog,
            BuildGuideDialogStr("LOC_TUTORIAL_CONVERSATION_049")));
    }
    enum CustomAction
    {
        MoveToBlacksmith,
    }
    public override void OnEnd()
    {
        base.OnEnd();
        // Puts back the server player that OnStart replaced.
        GameData.GetInstance().Player = TutorialManagerHelper.ServerPlayer;
    }

    protected override bool IsTriggerMatch()
    {
        return false;
    }

    protected override void OnGotoCommand(TutorialData.Command command)
    {
        base.OnGotoCommand(command);
        if (command.commandType == TutorialData.Command.CommandType.Custom)
        {
            // args[0] holds the CustomAction value passed when the command was queued.
            var commandType = (CustomAction)command.args[0];
            switch (commandType)
            {
                case CustomAction.MoveToBlacksmith:
                    Camera.main.transform.position = new Vector3(-149f, 57.7f, 134.8f);
                    break;
            }

            // Called for every custom command, whether a case matched or not, so a custom step
            // never waits for input.
            NextStep();
        }
    }
}
