/*
 * Shows activity levels as a two-tier expandable list inside a DailyScrollRect. BuildList groups
 * table rows by group id and creates one header per group. Clicking a header that still has
 * attempts left opens that group's rows as child items, which a coroutine adds over several
 * frames. Clicking a child calls goActivityLevel with the child's index and the open group's row
 * list. Open and animating state lives in the ChildrenListLayoutGroup on the scroll content, and
 * groupIndex records which group is open so child clicks resolve against it.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Libra.Unity.UI;
using UnityEngine.UI;
using UnityEngine.Events;
using static g.txt.TXTFactory;
using legend.battle.logic;
using System;
using com.tellaren.legend.net.protocol;

public class UIActivityLevel : BaseUGUI
{
	public delegate void OneParamFunc (int levelID);

	public Button escBtn;
	[SerializeField]
	DailyScrollRect scrollRect;

	GameObject[] dailyGroups;

	GameObject[] dailyItems;

	/// <summary>
	/// Keyed by group id and never cleared. BuildList is therefore meant to run once per instance,
	/// because Dictionary.Add throws on a repeated key.
	/// </summary>
	Dictionary<int,List<TXTlevelactivity>> dailyDic = new Dictionary<int, List<TXTlevelactivity>> ();

	/// <summary>
	/// Distinct group ids in first-seen order, used to turn a header index into a group id.
	/// </summary>
	List<int> groupNum;

	public OneParamFunc onClickActivityLevel;
	/// <summary>
	/// Header index of the group that was opened last, read when one of its child items is clicked.
	/// </summary>
	int groupIndex;
	bool isPopPanelExist;

	public float minSizeY = 500;

	public UnityAction onEscBtn {
		set { escBtn.onClick.AddListener (value); }
	}

	void Start ()
	{

	}

	void Update ()
	{
	
	}

	/// <summary>
	/// Serves as the scroll rect's drag predicate and returns true only while the layout's isOpen
	/// flag is false.
	/// </summary>
	bool GetIsOpen ()
	{
		return !scrollRect.content.GetComponent<ChildrenListLayoutGroup> ().isOpen;
	}

	public delegate void GoActivityLevel (int index,List<TXTlevelactivity> tempList);

	public GoActivityLevel goActivityLevel;

	public void BuildList (List<TXTlevelactivity> needShowDailyTable)
	{
		scrollRect.isCouldDrag = GetIsOpen;
		
		// Rows with groups 5, 3, 5 give groupNum [5, 3] and dailyDic {5: [row1, row3], 3: [row2]},
		// each list keeping table order.
		groupNum = new List<int> ();

		for (int i = 0; i < needShowDailyTable.Count; i++) {
			if (!groupNum.Contains (needShowDailyTable [i].group)) {
				groupNum.Add (needShowDailyTable [i].group);
			}
		}
		for (int i = 0; i < groupNum.Count; i++) {
			var tempList = new List<TXTlevelactivity> ();
			for (int j = 0; j < needShowDailyTable.Count; j++) {
				if (needShowDailyTable [j].group == groupNum [i]) {
					tempList.Add (needShowDailyTable [j]);
				}
			}
			dailyDic.Add (groupNum [i], tempList);
		}

		dailyGroups = new GameObject[groupNum.Count];

		ChildrenListLayoutGroup gridLayoutGroup = scrollRect.content.GetComponent<ChildrenListLayoutGroup> ();

		gridLayoutGroup.minSizeY = minSizeY;

		int index = 0;
		using (Dictionary<int,List<TXTlevelactivity>>.Enumerator iter = dailyDic.GetEnumerator()) {
			KeyValuePair<int,List<TXTlevelactivity>> p1;
			while (iter.MoveNext()) {
				p1 = iter.Current;
				// Each header is configured from the first row of its group. That row's remaining
				// count decides whether a click opens the group or only shows a tip.
				GameObject go = Util3D.CreatePrefabGameObject ("UI/Activity/ActivityLevelGroupItem", string.Empty);
				scrollRect.content.GetComponent<ChildrenListLayoutGroup> ().AddParent (go);
				Debug.LogError (p1.Key);
				go.GetComponent<ComActivityLevelGroup> ().SetData (p1.Value [0]);
				go.GetComponent<ComActivityLevelGroup> ().SetSurplusNum (GetSurplusTime (p1.Value [0]));
				dailyGroups [index] = go;
				dailyGroups [index].transform.localScale = Vector3.one;
				// GetSurplusTime returns limit minus uses, so any nonzero result, negative
				// included, makes the header open the group. A result of zero shows the localized
				// tip instead.
				if (this.GetSurplusTime (p1.Value [0]) != 0) {
					AddBtnDelegateEvent (dailyGroups [index], OnActivityGroup);
				} else {

					AddBtnDelegateEvent (dailyGroups [index], delegate(GameObject gObjec) {
						LegendRoot.GetInstance ().PopAutoFadeTips (LocalizationManager.GetInstance ().GetString ("${UI_ARE_1}"));
					});
				}
				index++;
			}
		}

		// Headers are laid out only after all of them are added. The content height is then read
		// from the layout and floored at 500, so a needed height of 320 becomes 500.
		scrollRect.content.GetComponent<ChildrenListLayoutGroup> ().InitChildList ();


		var neededSize = gridLayoutGroup.GetNeedSizeDeltaY ();

		if (neededSize < 500) {
			neededSize = 500;
		}
		scrollRect.content.sizeDelta = new Vector2 (scrollRect.content.sizeDelta.x, neededSize);

		// Offsets the content by half the height difference between viewport and content. For
		// example, a viewport of 600 and content of 800 give y = 300 - 400 = -100.
		scrollRect.content.anchoredPosition = new Vector2 (0, scrollRect.GetComponent<RectTransform> ().sizeDelta.y / 2 - scrollRect.content.sizeDelta.y / 2);
	}

	/// <summary>
	/// Finds the clicked header's index and ignores the click while the layout is animating. A
	/// group with children is collapsed. Otherwise the click is ignored if some group is already
	/// open, and if none is, the index is recorded and the child items are built.
	/// </summary>
	void OnActivityGroup (GameObject obj)
	{
		Debug.LogError ("123");
		Debug.Log (obj.name + " " + obj.transform.GetSiblingIndex ());
		for (int i = 0; i < dailyGroups.Length; i++) {
			if (obj == dailyGroups [i]) {
				if (scrollRect.content.GetComponent<ChildrenListLayoutGroup> ().isAnimationing) {
					Debug.Log ("is animaiton!");
					return;
				}
				if (scrollRect.content.GetComponent<ChildrenListLayoutGroup> ().GetChildListCout (i) > 0) {
					scrollRect.content.GetComponent<ChildrenListLayoutGroup> ().RemoveChild (i);
					return;
				} else {
					if (scrollRect.content.GetComponent<ChildrenListLayoutGroup> ().isOpen) {
						return;
					}
					groupIndex = i;
					Debug.Log ("点击" + (i + 1));
					scrollRect.content.GetComponent<ChildrenListLayoutGroup> ().ClickedParentIndex = i;
					
					
					
					Debug.Log ("groupNum:" + groupNum [i]);
					StartCoroutine (ShowDailyLevelItems (dailyDic [groupNum [i]]));
				}
			}
		}
	}

	/// <summary>
	/// Yields one frame after creating each item, so n rows take n frames, and AddChildrenOver runs
	/// only after the last one. dailyItems is replaced on every call, so click lookup only sees the
	/// latest group's items. Difficulty 1 or 10, 2 or 25, 3 or 40 and 4 or 60 pick the easy,
	/// normal, hard and professional styling; any other value keeps the prefab's look. Child 0 must
	/// hold the name Text and child 2 the cost Text.
	/// </summary>
	public IEnumerator ShowDailyLevelItems (List<TXTlevelactivity> needShowDailyTable)
	{
		isPopPanelExist = true;
		this.dailyItems = new GameObject[needShowDailyTable.Count];
		ChildrenListLayoutGroup gridLayoutGroup = scrollRect.content.GetComponent<ChildrenListLayoutGroup> ();
		Debug.Log ("日常个数：" + needShowDailyTable.Count);
		for (int i = 0; i < needShowDailyTable.Count; i++) {
			GameObject obj = Util3D.CreatePrefabGameObject ("UI/DailyLevel/DailyLevelItem", string.Empty);
			yield return 0;
			scrollRect.content.GetComponent<ChildrenListLayoutGroup> ().AddChildren (obj);
			string nameStr = needShowDailyTable [i].name;
			switch (needShowDailyTable [i].difficulty) {
			case 1:
			case 10:
				obj.transform.GetComponentInChildren<Text> ().color = new Color (150 / 255f, 86 / 255f, 51 / 255f);
				obj.GetComponent<Image> ().sprite = PNGs.LoadSprite ("mode1_easy");
				break;
			case 2:
			case 25:
				obj.transform.GetComponentInChildren<Text> ().color = new Color (64 / 255f, 123 / 255f, 36 / 255f);
				obj.GetComponent<Image> ().sprite = PNGs.LoadSprite ("mode2_normal");
				break;
			case 3:
			case 40:
				obj.transform.GetComponentInChildren<Text> ().color = new Color (48 / 255f, 100 / 255f, 164 / 255f);
				obj.GetComponent<Image> ().sprite = PNGs.LoadSprite ("mode3_hard");
				break;
			case 4:
			case 60:
				obj.transform.GetComponentInChildren<Text> ().color = new Color (211 / 255f, 114 / 255f, 0 / 255f);
				obj.GetComponent<Image> ().sprite = PNGs.LoadSprite ("mode4_professional");
				break;
			}
			obj.transform.GetChild (0).GetComponent<Text> ().text = LocalizationManager.GetInstance ().GetString (nameStr);
			obj.transform.GetChild (0).GetComponent<Text> ().fontSize = 24;
			obj.transform.GetChild (2).GetComponent<Text> ().text = needShowDailyTable [i].cost + string.Empty;
			dailyItems [i] = obj;
			var tempLevel = GameData.GetInstance ().GetLevelByGroupID (needShowDailyTable [i].group);
			long lastTime = 0;
			if (tempLevel != null) {
				lastTime = tempLevel.endTime;
			}
			AddBtnDelegateEvent (dailyItems [i], OnActivtiyLevelItems);
		}
		scrollRect.content.GetComponent<ChildrenListLayoutGroup> ().AddChildrenOver ();
	}

	void OnActivityLevelItem (int levelID)
	{
		if (onClickActivityLevel != null) {
			onClickActivityLevel (levelID);
		}
	}

	/// <summary>
	/// Items were created in the same order as the group's row list, so the matched index i is also
	/// the row's index in dailyDic[groupNum[groupIndex]].
	/// </summary>
	public void OnActivtiyLevelItems (GameObject btn)
	{
		for (int i = 0; i < dailyItems.Length; i++) {
			if (dailyItems [i] == btn) {
				if (this.goActivityLevel != null) {
					this.goActivityLevel (i, dailyDic [groupNum [groupIndex]]);
				}
				break;
			}
		}
	}

	/// <summary>
	/// Collects the ids of level activity rows whose group has no player level record, or has one
	/// with a nonzero point. Both time strings are parsed with the invariant culture, and a row
	/// with an unparseable time throws FormatException.
	/// </summary>
	List<int> GetActivityLevelList ()
	{
		List<int> list = new List<int> ();
		List<TXTlevelactivity> ListCopy = new List<TXTlevelactivity> ();
		using (Dictionary<int,TXTlevelactivity>.Enumerator iter = LevelActivityReader.GetInstance().GetTableDic().GetEnumerator()) {
			KeyValuePair<int,TXTlevelactivity> p1;
			while (iter.MoveNext()) {
				p1 = iter.Current;
				DateTime lastTime = DateTime.Parse (p1.Value.begin_time, System.Globalization.CultureInfo.InvariantCulture);
				DateTime setTime = DateTime.Parse (p1.Value.end_time, System.Globalization.CultureInfo.InvariantCulture);
				DateTime nowtime = TimeUtil.GetNetworkTime ();
				bool flag = false;
				for (int i = 0; i < GameData.GetInstance ().Player.levels.Count; i++) {
					if (GameData.GetInstance ().Player.levels [i].groupId == p1.Value.group) {
						flag = true;
						if (GameData.GetInstance ().Player.levels [i].point != 0) {
							ListCopy.Add (p1.Value);
						}
						break;
					}
				}
				if (!flag) {
					ListCopy.Add (p1.Value);
				}
			}
		}
		for (int i = 0; i < ListCopy.Count; i++) {
			list.Add (ListCopy [i].id);
		}
		return list;
	}

	/// <summary>
	/// Uses are counted only when TimeUtil.IsSeverTimeLater is false for the record's endTime;
	/// otherwise they count as zero. With limit 3 and point 1, this gives 2 while the record is
	/// current, and 3 when it has lapsed or no record exists. The log converts endTime from epoch
	/// milliseconds, plus the protocol offset, into a date.
	/// </summary>
	int GetSurplusTime (TXTlevelactivity table)
	{
		var tempLevel = GameData.GetInstance ().GetLevelByGroupID (table.group);
		long lastTime = 0;
		if (tempLevel != null) {
			lastTime = tempLevel.endTime;
		}
		Debug.LogError ("lastTime:" + (new DateTime (1970, 1, 1).AddMilliseconds ((double)lastTime).AddMilliseconds (GProtocolFactory.OffsetMillisecond)));
		int count = 0;
		if (!TimeUtil.IsSeverTimeLater (lastTime)) {
			if (tempLevel != null) {
				count = tempLevel.point;
			}
		}
		return table.limit - count;
	}
}
