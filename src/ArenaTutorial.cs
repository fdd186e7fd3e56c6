/*
 * Runs the arena tutorial once the player is in the main_1_xiaoguai scene, at or above the
 * tournament unlock level, with at most two UI prefabs open. Its queued steps move the camera,
 * play a story segment, prompt a tap on the Arena building and wait for the UIArenaNew screen;
 * custom steps are dispatched in OnGotoCommand.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

public class ArenaTutorial : LegendTutorial
{
	private enum CustomAction
	{
		SetCamera,
		PopHelp
	}

	public ArenaTutorial()
		: base(TutorialType.Arena, false)
	{
	}

	public override void OnStart()
	{
		base.OnStart();
		commandList.Add(new TutorialData.Command(string.Empty, TutorialData.Command.CommandType.Custom, ArenaTutorial.CustomAction.SetCamera));
		commandList.Add(new TutorialData.Command(string.Empty, TutorialData.Command.CommandType.Story, 234, 235));
		commandList.Add(new TutorialData.Command(string.Empty, TutorialData.Command.CommandType.ClickBuilding, "Arena", GetFingerTipes("LOC_TUTORIAL_TAP_054")));
		commandList.Add(new TutorialData.Command(string.Empty, TutorialData.Command.CommandType.WaitUI, "UIArenaNew", true));
		commandList.Add(new TutorialData.Command(string.Empty, TutorialData.Command.CommandType.WaitTime, 0.5f));
	}

	protected override bool IsTriggerMatch()
	{
		int num = g.formula.GFormula.runIntFormula(ConstantData.Frm_Tournament_Unlock_Level);
		return SceneManager.GetActiveScene().name.Equals("main_1_xiaoguai") && GameData.GetInstance().playerLv >= num && Libra.Unity.UI.UIRootPlayerScript.GetCurrentPrefabList().Count <= 2;
	}

	protected override void OnGotoCommand(TutorialData.Command command)
	{
		base.OnGotoCommand(command);
		if (command.commandType == TutorialData.Command.CommandType.Custom)
		{
			// args[0] is the CustomAction stored when the command was queued; PopHelp takes no
			// action.
			switch ((CustomAction)(int)command.args[0])
			{
			case CustomAction.SetCamera:
				LegendRoot.GetInstance().StartCoroutine(StartToSetCamera());
				break;
			case CustomAction.PopHelp:
				break;
			}
		}
	}

	private IEnumerator StartToSetCamera()
	{
		// Polls every frame until the main camera has MouseCameraScript, then calls NextStep
		// itself to leave the custom step.
		while (Camera.main.GetComponent<MouseCameraScript>() == null)
		{
			yield return 0;
		}
		Camera.main.GetComponent<MouseCameraScript>().SetCameraPosition(-100f);
		NextStep();
	}
}
