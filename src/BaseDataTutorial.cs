/*
 * Runs a tutorial described entirely by TutorialData: it triggers when every prerequisite tutorial
 * is finished and the loaded level is one of the listed names, then plays the data's command list.
 */
using System.Collections.Generic;
using UnityEngine;

public class BaseDataTutorial : LegendTutorial
{
	private TutorialData m_TutorialData;

	public BaseDataTutorial(TutorialData tutorialData)
		: base(tutorialData.tutorialType, false)
	{
		m_TutorialData = tutorialData;
	}

	protected override bool IsTriggerMatch()
	{
		bool flag = true;
		List<TutorialType> prevTutorialsFinish = m_TutorialData.prevTutorialsFinish;
		foreach (TutorialType item in prevTutorialsFinish)
		{
			if (!TutorialManagerHelper.IsFinish(item))
			{
				flag = false;
				break;
			}
		}
		bool flag2 = false;
		List<string> levelNameList = m_TutorialData.levelNameList;
		foreach (string item2 in levelNameList)
		{
			if (item2.Equals(Application.loadedLevelName))
			{
				flag2 = true;
				break;
			}
		}
		// An empty prerequisite list counts as met, but an empty level list never matches.
		return flag2 && flag;
	}

	public override void OnStart()
	{
		base.OnStart();
		commandList = m_TutorialData.commandList;
		Debug.Log("Tutorial " + m_TutorialData.tutorialType + " start.");
	}
}
