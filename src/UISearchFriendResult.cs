/*
 * Shows a found player's icon and lets the user send a friend request. When GameData reports the
 * request list full, the send button shows a warning instead of calling onTapSendRequest.
 */
using Libra.Unity.UI;
using Libra;
using UnityEngine.UI;
using UnityEngine;

public class UISearchFriendResult : MonoBehaviour {
	[SerializeField]
	private Button m_BtnSendRequest;
	[SerializeField]
	private Button m_BtnEsc;

	[SerializeField]
	private ComIcon m_FriendIcon;

	public UnityEngine.Events.UnityAction onTapSendRequest = () => {};
	/// <summary>
	/// Adds one listener per assignment without removing earlier ones.
	/// </summary>
	public UnityEngine.Events.UnityAction onTapEsc
	{
		set {
			this.m_BtnEsc.onClick.AddListener(value);
		}
	}

	public void Refresh(FriendData friendData) {
		m_FriendIcon.SetupIcon(LegendFriendIcon.Create(friendData));
	}

	// Use this for initialization
	void Awake () {
		m_BtnSendRequest.onClick.AddListener(delegate() {
			if (GameData.GetInstance().IsRequestFriendListFull()) {
				LegendRoot.GetInstance().PopConfirmDialog(LocalizationManager.GetInstance().GetString("${UI_WARNING_32}"));
			}else {
				
				onTapSendRequest();	
			}
		});
	
	}
}
