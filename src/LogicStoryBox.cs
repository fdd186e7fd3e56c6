/*
 * Logic wrapper that loads the story prefab when created and passes its dialogue list to the
 * UIStoryBox script.
 */
using UnityEngine;
using Libra.Unity.UI;
using System.Collections.Generic;
using g.txt;

public class LogicStoryBox : LIBUnityUIObj<UIStoryBox> {

	private int m_Stage;
	private int m_Wave;
	private int m_Position;
	private List<TXTFactory.TXTstory> m_DialogList;

	public LogicStoryBox(List<TXTFactory.TXTstory> list)
	{
		m_DialogList = list;	
	}

	protected override void OnCreate ()
	{
		base.OnCreate ();
		SetPrefab("UI/BattleUI/UIStory");

		UIScript.SetStory(m_DialogList);
		// UIStoryBox.OnSkipDialog invokes Close, so both finishing and skipping the story run
		// Finish.
		UIScript.Close = Finish;
	}
}
