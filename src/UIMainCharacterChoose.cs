/*
 * Arranges the inspector-assigned character choice items so that group ids 1 to 4 come first in
 * that order, and locks all of them. It then unlocks the groups the player owns and moves them to
 * the top. A click forwards the item's group id to onCharacterChooseItemEvent.
 */
using UnityEngine;
using Libra.Unity.UI;
using UnityEngine.UI;
using UnityEngine.Events;
using static g.txt.TXTFactory;
using legend.battle.logic;

public class UIMainCharacterChoose : BaseUGUI
{
	public ComMainCharacterChooseItem[] mainCharacterChooseList;
	public Button escBtn;
	public delegate void OneIntParamFunc (int groupId);
	public OneIntParamFunc onCharacterChooseItemEvent;
	int[] serialList = new int[4]{1,2,3,4};

	public UnityAction onEscBtn {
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
	/// The swap pass puts the item with group serialList[i] into slot i. For groups [3,1,4,2], i=0
	/// swaps to give [1,3,4,2], i=1 gives [1,2,4,3] and i=2 gives [1,2,3,4]. The array must have at
	/// least four items whenever those ids are present.
	/// </summary>
	public void RefreshUI ()
	{
		for (int i = 0; i < serialList.Length; i++) {
			for (int j = 0; j < mainCharacterChooseList.Length; j++) {
				if (mainCharacterChooseList [j].characterGroupId == serialList [i]) {
					var temp = mainCharacterChooseList [j];
					mainCharacterChooseList [j] = mainCharacterChooseList [i];
					mainCharacterChooseList [i] = temp;
				}
			}
		}
		for (int i = 0; i < mainCharacterChooseList.Length; i++) {
			mainCharacterChooseList [i].transform.SetSiblingIndex (i);
			mainCharacterChooseList [i].SetLock (true);
			AddBtnDelegateEvent (mainCharacterChooseList [i].gameObject, OnMainCharacterChooseItem);
		}
		// Walking backwards and moving each owned item to index 0 keeps the owned items in their
		// sorted order. For example, with 2 and 4 owned, 4 moves up first and then 2, which ends
		// on top.
		for (int i = mainCharacterChooseList.Length - 1; i >= 0; i--) {
			if (GameData.GetInstance ().IsExistOneGroupCharacter (mainCharacterChooseList [i].characterGroupId)) {
				mainCharacterChooseList [i].SetLock (false);
				mainCharacterChooseList [i].transform.SetSiblingIndex (0);
			}
		}
	}

	void OnMainCharacterChooseItem (GameObject obj)
	{
		if (onCharacterChooseItemEvent != null) {
			onCharacterChooseItemEvent (obj.GetComponent<ComMainCharacterChooseItem> ().characterGroupId);
		}
	}
}
