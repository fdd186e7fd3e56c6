/*
 * Walks the player through equipping an item. OnStart swaps in a prepared player and calls
 * SetDataToTempInFormationChars, then queues taps on a formation character, the equipment tab, a
 * bag item, and the wear and exit buttons. The EnableTutorialTapCharacter step does not advance by
 * itself. It subscribes SelectAction to FormationScript.onCheckCharacter and installs a hint
 * prefab, and the character tap is what calls NextStep. The following step turns the flag off and
 * unsubscribes.
 */
using Libra.Unity;
using com.tellaren.legend.net.protocol;
using UnityEngine;
using Libra.Unity.UI;


public class EquipmentTutorial : LegendTutorial
{
    enum CustomAction
    {
        EnableTutorialTapCharacter,
        DisableTutorialTapCharacter,
        EnableFormationBlock,
        DisableFormationBlock
    }

    public EquipmentTutorial()
        : base(TutorialType.Equipment)
    {
        
    }

    public override void OnStart()
    {
        base.OnStart();

        PPlayer player = TutorialManagerHelper.BuildEquipmentPlayer();
        
        // SetDataToTempInFormationChars runs after Player is replaced, so it works on the prepared
        // player rather than the earlier one.
        GameData.GetInstance().Player = player;
        GameData.GetInstance().SetDataToTempInFormationChars();

        commandList.Add(new TutorialData.Command(string.Empty, TutorialData.Command.CommandType.WaitForScreenFadeout));
        // This step waits for a character tap. DisableTutorialTapCharacter runs only after
        // SelectAction advances the list.
        commandList.Add(new TutorialData.Command(string.Empty, TutorialData.Command.CommandType.Custom, (int)CustomAction.EnableTutorialTapCharacter));
        commandList.Add(new TutorialData.Command(string.Empty, TutorialData.Command.CommandType.Custom, (int)CustomAction.DisableTutorialTapCharacter));
        commandList.Add(new TutorialData.Command(string.Empty, TutorialData.Command.CommandType.WaitUI, "UICharacterEDU", true));
        commandList.Add(new TutorialData.Command(string.Empty, TutorialData.Command.CommandType.ClickCom, "UICharacterEDU", "Mask/BG/Common/Toggle_Container/Tgl_Equipment_Panel/Tgl_Equipment", GetFingerTipes("LOC_TUTORIAL_TAP_009")));
        commandList.Add(new TutorialData.Command(string.Empty, TutorialData.Command.CommandType.WaitTime, 0.4f));

        commandList.Add(new TutorialData.Command(string.Empty, TutorialData.Command.CommandType.ClickCom, "UICharacterEDU", "Mask/BG/Menu_Equipment/Pnl_EquipmentInBag/Frame/Mask_Bag/Viewport/ItemGrid/T_1", GetFingerTipes("LOC_TUTORIAL_TAP_010")));
        commandList.Add(new TutorialData.Command(string.Empty, TutorialData.Command.CommandType.WaitTime, 0.4f));
        commandList.Add(new TutorialData.Command(string.Empty, TutorialData.Command.CommandType.Dialog, BuildGuideDialogStr("LOC_TUTORIAL_CONVERSATION_025")));
        commandList.Add(new TutorialData.Command(string.Empty, TutorialData.Command.CommandType.ClickCom, "UICharacterEDU", "Mask/BG/Menu_Equipment/Pnl_EquipmentInBag/Pnl_EquipmentDetail/Btn_Wear", GetFingerTipes("LOC_TUTORIAL_TAP_011")));
         commandList.Add(new TutorialData.Command(string.Empty, TutorialData.Command.CommandType.WaitTime, 1f));
         commandList.Add(new TutorialData.Command(string.Empty, TutorialData.Command.CommandType.Dialog, BuildGuideDialogStr("LOC_TUTORIAL_CONVERSATION_026")));
         commandList.Add(new TutorialData.Command(string.Empty, TutorialData.Command.CommandType.ClickCom, "UICharacterEDU", "Mask/BG/Btn_Esc", GetFingerTipes("LOC_TUTORIAL_TAP_013")));
         commandList.Add(new TutorialData.Command(string.Empty, TutorialData.Command.CommandType.WaitUI, "UICharacterEDU", false));
         commandList.Add(new TutorialData.Command(string.Empty, TutorialData.Command.CommandType.ClickCom, "UIFormationNew", "UIFormationCity/Windows/Btn_Exit", GetFingerTipes("LOC_TUTORIAL_TAP_013")));
    }

    /// <summary>
    /// Hint prefab shown while waiting for the character tap; null otherwise.
    /// </summary>
    GameObject m_GoAnimTutorial = null;

    protected override bool IsTriggerMatch()
    {
        return false;
    }

	/// <summary>
	/// Whatever index the formation passes, this removes the hint prefab, clears the field and
	/// advances.
	/// </summary>
	void SelectAction(int index)
	{		
		UIRootScript.UninstallUIPrefab(m_GoAnimTutorial);
		m_GoAnimTutorial = null;
		
		NextStep();
	}

    protected override void OnGotoCommand(TutorialData.Command command)
    {
        base.OnGotoCommand(command);

        if (command.commandType == TutorialData.Command.CommandType.Custom)
        {
            // Looked up for every Custom command, before the switch. An object tagged Formation
            // with a FormationScript below it must exist: FindGameObjectWithTag returns null
            // otherwise, and the following call would throw.
            FormationScript formationScript = GameObject.FindGameObjectWithTag("Formation").GetComponentInChildren<FormationScript>();

            CustomAction action = (CustomAction)command.args[0];
            switch (action)
            {
                case CustomAction.EnableTutorialTapCharacter:
                    FormationScript.EnableTutorialTapCharacter = true;

					// Adding SelectAction keeps this step pending until the formation raises
					// onCheckCharacter.
					formationScript.onCheckCharacter += new FormationScript.CheckIndex(SelectAction);
					
					m_GoAnimTutorial = UIRootScript.InstallUIPrefab("UI/Tutorial/TapFormationCharacter");
                    break;
                case CustomAction.DisableTutorialTapCharacter:
                    FormationScript.EnableTutorialTapCharacter = false;
					
					// A new delegate for the same method and target compares equal, so this
					// removes the handler added by the enable step.
					formationScript.onCheckCharacter -= new FormationScript.CheckIndex(SelectAction);
					
                    NextStep();
                    break;
                // The block steps only set the static FormationScript flag and advance at once.
                case CustomAction.EnableFormationBlock:
                    FormationScript.EnableTutorialBlock = true;
                    NextStep();
                    break;
                case CustomAction.DisableFormationBlock:
                    FormationScript.EnableTutorialBlock = false;
                    NextStep();
                    break;
            }
        }
    }
}
