/*
 * Shows a player's icon after a battle with a send-request button. When GameData reports the
 * request list full, the button shows a warning instead of calling onTapSendRequest.
 */
using Libra.Unity.UI;
using Libra;
using UnityEngine.UI;
using UnityEngine;

public class UISendFriendRequestAfterBattle : MonoBehaviour {
	[SerializeField]
	private Button m_BtnSendRequest;
	[SerializeField]
	private Button m_BtnEsc;
	[SerializeField]
	private Button m_BtnCancel;

	[SerializeField]
	private ComIcon m_FriendIcon;

	public UnityEngine.Events.UnityAction onTapSendRequest = () => {};
	/// <summary>
	/// One assignment wires both the escape and cancel buttons to the same action, adding to any
	/// earlier listeners.
	/// </summary>
	public UnityEngine.Events.UnityAction onTapEsc
	{
		set {
			this.m_BtnEsc.onClick.AddListener(value);
			this.m_BtnCancel.onClick.AddListener(value);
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
