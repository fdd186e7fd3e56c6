/*
 * Shows the story tutorial prefab with the given story lines; when the UI closes it finishes
 * itself, covers the screen with a TutorialMask for one second, then calls the supplied callback.
 */
using System.Collections.Generic;
using g.txt;
using static g.txt.TXTFactory;
using UnityEngine.Events;
using Libra.Unity;
using Libra.Unity.UI;
using UnityEngine;

public class LogicStoryTutorialBox : LIBUnityUIObj<UIStoryTutorialBox>
{
	private List<TXTstory> m_DialogList;
	private UnityAction m_OnDialogOver;

	public LogicStoryTutorialBox(List<TXTstory> list, UnityAction onDialogOver)
	{
		this.m_DialogList = list;
		this.m_OnDialogOver = onDialogOver;
	}

    protected override void OnCreate()
    {
        base.OnCreate();
        SetPrefab("UI/Tutorial/UIStoryTutorial", string.Empty);

        UIScript.SetStory(m_DialogList);

		// After the delay, the caller's callback runs first and the mask is removed afterwards.
		UIScript.Close = () =>
	    {
		    Finish();
			var uiVenture = UIRootScript.InstallUIPrefab("UI/Tutorial/TutorialMask");
			LegendRoot.GetInstance().DoWaitForTime(Time.time, 1f,()=>
			{
				m_OnDialogOver();
				UIRootScript.UninstallUIPrefab(uiVenture);
			});
	    };
    }

    protected override bool GetPop()
    {
        return true;
    }
    
}
