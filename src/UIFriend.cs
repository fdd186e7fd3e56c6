/*
 * Friend screen with three lists built from the game's friend data. BuildUI sorts the entries by
 * relationship into friends, requests and agreements, then gives each list layout a selection
 * handler wired to this class's callbacks. It also switches each list's empty and filled
 * placeholders. Awake binds the tab toggles to their layouts, gates the agree-all and decline-all
 * buttons on the agreement list from the last BuildUI, and hooks the sort dropdown to rebuild the
 * friend list.
 */
using UnityEngine.UI;
using Libra;
using Libra.Unity.UI;
using System.Collections.Generic;
using UnityEngine;

public class UIFriend : BaseUGUI 
{
	[SerializeField]
	private Button m_BtnAgreeAll;
	[SerializeField]
	private Button m_BtnDeclineAll;
	[SerializeField]
	private Button m_BtnSearch;
	[SerializeField]
	private Button m_BtnEsc;

	[SerializeField]
	private ComIconLayoutGroup m_FriendListLayout;
	[SerializeField]
	private ComIconLayoutGroup m_RequestListLayout;
	[SerializeField]
	private ComIconLayoutGroup m_AgreeListLayout;
	[SerializeField]
	private Toggle m_TglFriendList;
	[SerializeField]
	private Toggle m_TglRequestList;
	[SerializeField]
	private Toggle m_TglAgreeList;

	[SerializeField]
	private GameObject m_GoSignNewFiend;
	[SerializeField]
	private GameObject m_GoSignNewFiendAgree;

	[SerializeField]
	private GameObject m_ObjNoFriend;
	[SerializeField]
	private GameObject m_ObjHasFriend;
	[SerializeField]
	private GameObject m_GoNoAgreeFriend;
	[SerializeField]
	private GameObject m_GoHasAgreeFriend;
	[SerializeField]
	private GameObject m_GoNoRequestFriend;
	[SerializeField]
	private GameObject m_GoHasRequestFriend;
	[SerializeField]
	private ComFriendSortDropdown m_ComFriendSortDropdown;

	[SerializeField]
	private Text m_FriendTxt;

	/// <summary>
	/// BuildUI copies these callbacks into the select handlers, so later reassignments reach the
	/// lists only after the next BuildUI. onTapDeleteFriend is the exception: it is read at tap
	/// time.
	/// </summary>
	public ComSelectFriend.FriendAction onSelectFriend = (FriendData a) => {};
	public ComSelectFriend.FriendAction onTapWriteMail = (FriendData a) => {};
	public ComSelectFriend.FriendAction onTapDeleteFriend = (FriendData a) => {};
	public ComSelectFriend.FriendAction onTapAgreeRequest = (FriendData a) => {};
	public ComSelectFriend.FriendAction onTapDeclineRequest = (FriendData a) => {};
	public ComSelectFriend.FriendAction onTapCancelRequest = (FriendData a) => {};
	public UnityEngine.Events.UnityAction onTapAgreeAll = () => {};
	public UnityEngine.Events.UnityAction onTapDeclineAll = () => {};
	/// <summary>
	/// Each assignment adds another listener, and earlier ones stay attached.
	/// </summary>
	public UnityEngine.Events.UnityAction onTapEsc
	{
		set {
			this.m_BtnEsc.onClick.AddListener (value);
		}
	}
	public UnityEngine.Events.UnityAction onTapSearch
	{
		set {
			this.m_BtnSearch.onClick.AddListener (value);
		}
	}
	
	/// <summary>
	/// Holds the Agree entries from the last BuildUI, so the all-buttons set up in Awake can check
	/// for an empty list.
	/// </summary>
	private List<FriendData> m_AgreeList = new List<FriendData>();
	
	public void BuildUI()
	{
		
		List<FriendData> friendDataList = GameData.GetInstance().GetFriendDataList();
		
		List<FriendData> friendList = new List<FriendData> ();
		m_AgreeList = new List<FriendData>();
		List<FriendData> requestList = new List<FriendData> ();
		// Entries with any other relationship appear in no list.
		foreach(FriendData friendData in friendDataList) {
			
			if (friendData.relationship == FriendData.Relationship.Friend) {
				friendList.Add(friendData);
			} else if (friendData.relationship == FriendData.Relationship.Agree) {
				m_AgreeList.Add(friendData);
			} else if (friendData.relationship == FriendData.Relationship.Request) {
				requestList.Add(friendData);
			}
		}

		// Shows current friends over the maximum from the friend-count formula, for example 12/50.
		m_FriendTxt.text = friendList.Count.ToString() + "/" + g.formula.GFormula.runIntFormula(ConstantData.Frm_Max_Friend_Num);

		ComSelectFriend friendSelect = ComSelect.Build<ComSelectFriend> (m_FriendListLayout.gameObject);
		friendSelect.onSelectFriend = onSelectFriend;
		friendSelect.onTapWriteMail = onTapWriteMail;
		// Deleting asks for confirmation first. The dialog is cancelled on either button, and only
		// the right button calls onTapDeleteFriend.
		friendSelect.onTapDeleteFriend = (FriendData friendData)=>{
			LegendRoot.GetInstance().PopQueryDialog(LocalizationManager.GetInstance().GetString("${UI_WARNING_33}",friendData.playerName),(alertDialog, whichButton, dialogId) => {
				alertDialog.Cancel();
				if(whichButton == LegendAlertButton.Right) {
					onTapDeleteFriend(friendData);
				}
			}
			);
		};
		m_FriendListLayout.SetSelectHandler (friendSelect);
		m_FriendListLayout.SetIconData(LegendFriendIcon.Create(friendList));
		m_FriendListLayout.Build(true, false);
		// For each list, exactly one of the empty and filled objects is active, chosen by the
		// list's count.
		if (friendList.Count > 0) {
			this.m_ObjNoFriend.SetActive(false);
			this.m_ObjHasFriend.SetActive(true);
		} else {
			this.m_ObjNoFriend.SetActive(true);
			this.m_ObjHasFriend.SetActive(false);
		}


		ComSelectFriend requestSelect = ComSelect.Build<ComSelectFriend> (m_RequestListLayout.gameObject);
		requestSelect.onSelectFriend = onSelectFriend;
		requestSelect.onTapCancelRequest = onTapCancelRequest;
		m_RequestListLayout.SetSelectHandler (requestSelect);
		m_RequestListLayout.SetIconData (LegendFriendIcon.Create (requestList));
		m_RequestListLayout.Build (true, false);
		if (requestList.Count > 0) {
			this.m_GoNoRequestFriend.SetActive(false);
			this.m_GoHasRequestFriend.SetActive(true);
		} else {
			this.m_GoNoRequestFriend.SetActive(true);
			this.m_GoHasRequestFriend.SetActive(false);
		}

		ComSelectFriend agreeSelect = ComSelect.Build<ComSelectFriend> (m_AgreeListLayout.gameObject);
		agreeSelect.onSelectFriend = onSelectFriend;
		agreeSelect.onTapAgreeRequest = onTapAgreeRequest;
		agreeSelect.onTapDeclineRequest = onTapDeclineRequest;
		m_AgreeListLayout.SetSelectHandler (agreeSelect);
		m_AgreeListLayout.SetIconData (LegendFriendIcon.Create (m_AgreeList));
		m_AgreeListLayout.Build (true, false);
		if (m_AgreeList.Count > 0) {
			this.m_GoNoAgreeFriend.SetActive(false);
			this.m_GoHasAgreeFriend.SetActive(true);
		} else {
			this.m_GoNoAgreeFriend.SetActive(true);
			this.m_GoHasAgreeFriend.SetActive(false);
		}
		// Each new-friend marker is shown once per raised flag, and the flag is cleared at once.
		// BuildUI never hides the markers; only Awake does.
		if (GameData.GetInstance().isHasNewFriendAdded)
		{
			this.m_GoSignNewFiend.SetActive(true);
			GameData.GetInstance().isHasNewFriendAdded = false;
		}
		if (GameData.GetInstance().isHasNewFriendAgree)
		{
			this.m_GoSignNewFiendAgree.SetActive(true);
			GameData.GetInstance().isHasNewFriendAgree = false;
		}
	}

	public void ShowFriendList() {
		m_TglFriendList.isOn = true;		
	}

	void Awake()
	{
		// Each tab toggle shows its layout when on and hides it when off.
		m_TglFriendList.onValueChanged.AddListener (delegate(bool isOn) {
			m_FriendListLayout.gameObject.SetActive(isOn);
		});
		m_TglAgreeList.onValueChanged.AddListener (delegate(bool isOn) {
			m_AgreeListLayout.gameObject.SetActive(isOn);
		});
		m_TglRequestList.onValueChanged.AddListener (delegate(bool isOn) {
			m_RequestListLayout.gameObject.SetActive(isOn);
		});
		
		// Both all-buttons do nothing while the agreement list from the last BuildUI is empty.
		m_BtnAgreeAll.onClick.AddListener(delegate() {
			if (m_AgreeList.Count > 0) {
				onTapAgreeAll();
			}
		});
		m_BtnDeclineAll.onClick.AddListener(delegate() {
			if (m_AgreeList.Count > 0) {
				onTapDeclineAll();
			}
		});
		m_GoSignNewFiend.SetActive (false);
		m_GoSignNewFiendAgree.SetActive (false);
		// The dropdown is optional. When present, its FriendSort orders the friend layout, and a
		// change in the dropdown rebuilds that layout.
		if (m_ComFriendSortDropdown != null) {
			FriendSort friendSort = new FriendSort();
			m_ComFriendSortDropdown.Init(friendSort, ()=>{
				m_FriendListLayout.Build(true, false);
			});
			m_FriendListLayout.SetSortHandler(friendSort);

		}

	}

}
