/*
 * Builds a list of activity entries by cloning a hidden-or-shown template under itemParent, and
 * forwards each entry's click to onItem with that entry's activity type. IsActivityDungeonOpen
 * checks separately whether the event table entry fetched with key 3 is running at the current
 * network time.
 */
using UnityEngine;
using Libra.Unity.UI;
using UnityEngine.UI;
using UnityEngine.Events;
using static g.txt.TXTFactory;
using legend.battle.logic;
using System;

public class UIActivity : BaseUGUI
{
	public UnityEngine.Transform itemParent;
	public GameObject templateObj;
	public delegate void OnItem (ComActivityItem.ActivityItemType aType);
	public OnItem onItem;
	public Button escBtn;


	public UnityAction onEscBtn
	{
		set { escBtn.onClick.AddListener (value); }
	}

	// Use this for initialization
	void Start ()
	{

	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}

	/// <summary>
	/// Each call appends one more clone and never clears the old ones, so calling it twice with the
	/// same type shows two entries. The clone is activated so it shows whatever the template's
	/// state is. The scale is reset because SetParent keeps world scale by default.
	/// </summary>
	public void SetItem (ComActivityItem.ActivityItemType activityType)
	{
		GameObject ins = GameObject.Instantiate (templateObj)as GameObject;
		ins.SetActive (true);
		ins.transform.SetParent (itemParent);
		ins.transform.localScale = Vector3.one;
		ins.GetComponent<ComActivityItem> ().SetData (activityType);
		AddBtnDelegateEvent (ins, OnItemEvent);
	}

	void OnItemEvent (GameObject obj)
	{
		if (onItem != null) {
			onItem (obj.GetComponent <ComActivityItem> ().mActivityType);
		}
	}

	/// <summary>
	/// Returns -1 outside the window, otherwise the seconds left until the end time. For example,
	/// with an end time of 10:00 and a current time of 9:30 it returns 1800. Both bounds count as
	/// open, so a current time equal to the end time returns 0.
	/// </summary>
	public double IsActivityDungeonOpen ()
	{
		var des = TimeUtil.GetDateTime (EventManagerReader.GetInstance ().GetTable (3).event_start_time);
		var casino = TimeUtil.GetDateTime (EventManagerReader.GetInstance ().GetTable (3).event_end_time);
		var now = TimeUtil.GetNetworkTime ();
		if (now < des || now > casino) {
			return -1;
		} else {
			TimeSpan ts = casino - now;
			
			return ts.TotalSeconds;
		}
	}
}
