/*
 * Drives the second battle tutorial as a fixed script: OnStart swaps in a teaching player,
 * registers a handler for response 1015 and appends every step to commandList, which then runs
 * from index 0. The steps lead from the city to the level map, through level selection and the
 * UISixMan panel, into battle with element intro overlays, and back to the map. Steps the base
 * runner lacks are CustomAction values handled in the OnGotoCommand override; some toggle static
 * input blocks and others start coroutines that call NextStep once a polled condition holds. OnEnd
 * removes the response handler.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using Libra.Unity;
using Libra.Unity.UI;
using com.tellaren.legend.net.protocol;

public class SecondBattleTutorial : LegendTutorial {
	/// <summary>
	/// Stored boxed in a Custom command's args[0] and read back in OnGotoCommand.
	/// </summary>
	enum CustomAction{
		EnableTutorialSelectLevel,
		DisableTutorialSelectLevel,
		SetBattleType,
		LoadElementIntro1,
		LoadElementIntro2,
		DestroyElementIntro,
		WaitingForBattleEnd,
		WaitingForBattleUIReady,
		EnableFormationBlock,
		DisableFormationBlock,
		WaitingForGetSixman,
	}

	/// <summary>
	/// Set by LoadElementIntro2 and kept through the next dialog until DestroyElementIntro removes
	/// it and clears the field.
	/// </summary>
	GameObject m_GoElementIntro;
	/// <summary>
	/// Set by the network callback and polled each frame by StartToWaitingForGetSixMan; reset in
	/// OnStart for each run.
	/// </summary>
	bool m_bGetSixman;

	public SecondBattleTutorial (): base (TutorialType.SecondBattle) {
	}

	public override void OnStart () {
        base.OnStart ();
		// Player must be replaced before the list below is built, because GetFingerTipes and
		// BuildGuideDialogStr resolve the character name right now, not when the step runs.
		PPlayer playerInfo = TutorialManagerHelper.BuildTeachTwoPlayer();
	    var root = GameData.GetInstance();
		root.Player = playerInfo;
        root.SetDataToTempInFormationChars();
		// Registered here and cancelled in OnEnd with the same id and method.
		NetworkManager.GetHandler ().RegisterResponseReceiver (1015, OnGetSixMan);
		m_bGetSixman = false;

		// Step index is list position, starting at 0 with this fade wait; every sign is empty and
		// no Check step exists, so the steps run strictly in order.
		commandList.Add(new TutorialData.Command(string.Empty, TutorialData.Command.CommandType.WaitForScreenFadeout));
		commandList.Add(new TutorialData.Command(string.Empty, TutorialData.Command.CommandType.ClickBuilding, new object[]{"MainTask", GetFingerTipes("LOC_TUTORIAL_TAP_014")}));
		commandList.Add(new TutorialData.Command(string.Empty, TutorialData.Command.CommandType.WaitScene, new object[]{"Level_map"}));
		commandList.Add(new TutorialData.Command(string.Empty, TutorialData.Command.CommandType.WaitForScreenFadeout));
		commandList.Add(new TutorialData.Command(string.Empty, TutorialData.Command.CommandType.WaitTime, new object[]{0.4f}));
		commandList.Add(new TutorialData.Command(string.Empty, TutorialData.Command.CommandType.ClickBuilding, new object[]{"Teach", GetFingerTipes("LOC_TUTORIAL_TAP_015")}));
		// The UIMap block stays on only across the level pick and battle button taps, until
		// DisableTutorialSelectLevel.
		commandList.Add(new TutorialData.Command(string.Empty, TutorialData.Command.CommandType.Custom, new object[]{CustomAction.EnableTutorialSelectLevel}));
		commandList.Add(new TutorialData.Command(string.Empty, TutorialData.Command.CommandType.WaitTime, new object[]{0.4f}));
		commandList.Add(new TutorialData.Command(string.Empty, TutorialData.Command.CommandType.ClickCom, new object[]{"HUDCityStateBar", "Mask/BG/UIMapFunction/DeltailLevelListBG/DetailLevelList/ScrollRect/Content/DetailLevel1", GetFingerTipes("LOC_TUTORIAL_TAP_051")}));
		commandList.Add(new TutorialData.Command(string.Empty, TutorialData.Command.CommandType.WaitTime, new object[]{0.4f}));
		commandList.Add(new TutorialData.Command(string.Empty, TutorialData.Command.CommandType.ClickCom, new object[]{"HUDCityStateBar", "Mask/BG/UIMapFunction/DetailLevelPanel/battleBtn", GetFingerTipes("LOC_TUTORIAL_TAP_016")}));
		commandList.Add(new TutorialData.Command(string.Empty, TutorialData.Command.CommandType.Custom, new object[]{CustomAction.DisableTutorialSelectLevel}));
		// create is true, so this waits until UISixMan exists.
		commandList.Add(new TutorialData.Command(string.Empty, TutorialData.Command.CommandType.WaitUI, new object[]{"UISixMan", true}));
		// If the response already arrived, the flag is true and the coroutine advances without
		// waiting a frame.
		commandList.Add(new TutorialData.Command(string.Empty, TutorialData.Command.CommandType.Custom, new object[]{CustomAction.WaitingForGetSixman}));
		commandList.Add(new TutorialData.Command(string.Empty, TutorialData.Command.CommandType.WaitTime, new object[]{0.25f}));
		commandList.Add(new TutorialData.Command(string.Empty, TutorialData.Command.CommandType.Dialog, new object[]{BuildGuideDialogStr("LOC_TUTORIAL_CONVERSATION_027","LOC_TUTORIAL_CONVERSATION_028")}));
		commandList.Add(new TutorialData.Command(string.Empty, TutorialData.Command.CommandType.ClickCom, new object[]{"UISixMan", "Mask/BG/List/Frame/Pnl_Sixman/ListView/Viewport/Content/T_1", GetFingerTipes("LOC_TUTORIAL_TAP_017")}));
		commandList.Add(new TutorialData.Command(string.Empty, TutorialData.Command.CommandType.WaitScene, new object[]{"Level_zhengbei"}));
		commandList.Add(new TutorialData.Command(string.Empty, TutorialData.Command.CommandType.WaitForScreenFadeout));
		commandList.Add(new TutorialData.Command(string.Empty, TutorialData.Command.CommandType.Custom, new object[]{CustomAction.SetBattleType}));
		// The formation block is on only while the player taps BattleBtn.
		commandList.Add(new TutorialData.Command(string.Empty, TutorialData.Command.CommandType.Custom, new object[]{CustomAction.EnableFormationBlock}));
		commandList.Add(new TutorialData.Command(string.Empty, TutorialData.Command.CommandType.ClickCom, new object[]{"UIFormationNew", "UIChooseArmy/BackGround/BattleBtn", GetFingerTipes("LOC_TUTORIAL_TAP_018")}));
		commandList.Add(new TutorialData.Command(string.Empty, TutorialData.Command.CommandType.Custom, new object[]{CustomAction.DisableFormationBlock}));
		commandList.Add(new TutorialData.Command(string.Empty, TutorialData.Command.CommandType.WaitScene, new object[]{"Level_jiaoxueguan"}));
		// Input is blocked until the skill panel shows; ElementIntro1 then advances on tap, and
		// ElementIntro2 stays visible under the following dialog.
		commandList.Add(new TutorialData.Command(string.Empty, TutorialData.Command.CommandType.Custom, new object[]{CustomAction.WaitingForBattleUIReady}));
		commandList.Add(new TutorialData.Command(string.Empty, TutorialData.Command.CommandType.LoadPrefab, new object[]{"UI/Tutorial/ElementIntro1Tutorial"}));
		commandList.Add(new TutorialData.Command(string.Empty, TutorialData.Command.CommandType.Custom, new object[]{CustomAction.LoadElementIntro2}));
		commandList.Add(new TutorialData.Command(string.Empty, TutorialData.Command.CommandType.Dialog, new object[]{BuildGuideDialogStr("LOC_TUTORIAL_CONVERSATION_029")}));
		commandList.Add(new TutorialData.Command(string.Empty, TutorialData.Command.CommandType.Custom, new object[]{CustomAction.DestroyElementIntro}));
		// Advances when the battle's result UI is shown, then waits for the map scene.
		commandList.Add(new TutorialData.Command(string.Empty, TutorialData.Command.CommandType.Custom, new object[]{CustomAction.WaitingForBattleEnd}));
		commandList.Add(new TutorialData.Command(string.Empty, TutorialData.Command.CommandType.WaitScene, new object[]{"Level_map"}));
		commandList.Add(new TutorialData.Command(string.Empty, TutorialData.Command.CommandType.WaitForScreenFadeout));
		commandList.Add(new TutorialData.Command(string.Empty, TutorialData.Command.CommandType.WaitTime, new object[]{0.3f}));
		commandList.Add(new TutorialData.Command(string.Empty, TutorialData.Command.CommandType.Dialog, new object[]{BuildGuideDialogStr("LOC_TUTORIAL_CONVERSATION_030")}));
		commandList.Add(new TutorialData.Command(string.Empty, TutorialData.Command.CommandType.ClickCom, new object[]{"HUDCityStateBar", "Mask/BG/UIMapFunction/DeltailLevelListBG/Button", GetFingerTipes("LOC_TUTORIAL_TAP_052")}));
		commandList.Add(new TutorialData.Command(string.Empty, TutorialData.Command.CommandType.WaitTime, new object[]{0.35f}));
	}

	public override void OnEnd(){
		base.OnEnd ();
		NetworkManager.GetHandler ().CancelResponseReceiver (1015, OnGetSixMan);
	}

	protected override bool IsTriggerMatch () {
		return false;
	}

	/// <summary>
	/// The base switch has no Custom case, so for Custom steps only the code below acts; for any
	/// other type the base does the work and the check below is false.
	/// </summary>
	protected override void OnGotoCommand(TutorialData.Command command){
		base.OnGotoCommand (command);
		if(command.commandType == TutorialData.Command.CommandType.Custom){
			CustomAction action = (CustomAction)(int)command.args[0];
			switch (action) {
				case CustomAction.EnableTutorialSelectLevel:
					{
						UIMap.TutorialBlock = true;
						NextStep ();
						break;
					}
				case CustomAction.DisableTutorialSelectLevel:
					{
						UIMap.TutorialBlock = false;
						NextStep ();
						break;
					}
				case CustomAction.SetBattleType:
					{
						BattleOriginalInfo.GetInstance ().BattleType = 53;
						NextStep ();
						break;
					}
				case CustomAction.LoadElementIntro2:
					{
						m_GoElementIntro = UIRootScript.InstallUIPrefab("UI/Tutorial/ElementIntro2Tutorial");
						NextStep ();
						break;
					}
				case CustomAction.DestroyElementIntro:
					{
						UIRootScript.UninstallUIPrefab(m_GoElementIntro);
						m_GoElementIntro = null;
						NextStep ();
						break;
					}
				// The three waiting actions do not advance here; their coroutines call NextStep
				// when done.
				case CustomAction.WaitingForBattleEnd:
					{
						LegendRoot.GetInstance ().StartCoroutine (StartToWaitingForBattleEnd ());
						break;
					}
				case CustomAction.WaitingForBattleUIReady:
					{
						LegendRoot.GetInstance ().StartCoroutine (StartToWaitingForBattleUIReady ());
						break;
					}
				case CustomAction.EnableFormationBlock:
					{
						FormationScript.EnableTutorialBlock = true;
						NextStep ();
						break;
					}
				case CustomAction.DisableFormationBlock:
					{
						FormationScript.EnableTutorialBlock = false;
						NextStep ();
						break;
					}
				case CustomAction.WaitingForGetSixman:
					{
						LegendRoot.GetInstance().StartCoroutine(StartToWaitingForGetSixMan());
						break;
					}
			}
		}
	}

	/// <summary>
	/// Polls every frame without a mask, unlike the battle UI wait, which installs a TutorialBlock.
	/// </summary>
	IEnumerator StartToWaitingForBattleEnd () {
		while (!BattleOriginalInfo.GetInstance ().isOverUIShow) {
			yield return 0;
		}
		NextStep ();
	}
	/// <summary>
	/// The TutorialBlock overlay stays up until the skill panel appears.
	/// </summary>
	IEnumerator StartToWaitingForBattleUIReady () {
		GameObject blockGo = UIRootScript.InstallUIPrefab ("UI/Tutorial/TutorialBlock");
		while (!HUDScript.GetInstance().isSkillPanelShow) {
			yield return 0;
		}
		UIRootScript.UninstallUIPrefab (blockGo);
		NextStep ();
	}
	IEnumerator StartToWaitingForGetSixMan(){
		while(!m_bGetSixman){
			yield return 0;
		}
		NextStep ();
	}

	/// <summary>
	/// Any response with this id sets the flag; its content is not read.
	/// </summary>
	void OnGetSixMan(LResponse response){
		m_bGetSixman = true;
	}
}
