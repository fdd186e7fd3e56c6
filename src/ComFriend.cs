using UnityEngine;
using Libra.Unity.UI;
using UnityEngine.UI;
using UnityEngine.Events;

/// <summary>
/// Row widget for one friend or pending request; every serialized reference is optional, and each
/// setter or refresh step skips a null one.
/// </summary>
public class ComFriend : ComIcon {

    [SerializeField]
    private Button m_BtnWriteMail;
    [SerializeField]
    private Button m_BtnDeleteFriend;
    [SerializeField]
    private Button m_BtnAgreeRequest;
    [SerializeField]
    private Button m_BtnDeclineRequest;
    [SerializeField]
    private Button m_BtnCancelRequest;

    [SerializeField]
    private Text m_TxtName;
    [SerializeField]
    private Text m_TxtSignature;
    [SerializeField]
    private Text m_TxtLv;
    [SerializeField]
    private Text m_TxtLastLoginTime;

    [SerializeField]
    private ComIcon m_AvatarIcon;

    [SerializeField]
    private GameObject m_GoFriendFrame;
    [SerializeField]
    private GameObject m_GoStrangerFrame;

    /// <summary>
    /// Each tap setter replaces, not adds: earlier listeners are removed so a recycled row never
    /// fires the handler of the entry it showed before.
    /// </summary>
    public UnityAction onTapWriteMail {
        set {
            if (m_BtnWriteMail != null) {
                m_BtnWriteMail.onClick.RemoveAllListeners();
                m_BtnWriteMail.onClick.AddListener(value);
            }
        }
    }

    public UnityAction onTapDeleteFriend {
        set {
            if (m_BtnDeleteFriend != null) {
                m_BtnDeleteFriend.onClick.RemoveAllListeners();
                m_BtnDeleteFriend.onClick.AddListener(value);
            }
        }
    }

    public UnityAction onTapAgreeRequest {
        set {
            if (m_BtnAgreeRequest != null) {
                m_BtnAgreeRequest.onClick.RemoveAllListeners();
                m_BtnAgreeRequest.onClick.AddListener(value);
            }
        }
    }

    public UnityAction onTapDeclineRequest {
        set {
            if (m_BtnDeclineRequest != null) {
                m_BtnDeclineRequest.onClick.RemoveAllListeners();
                m_BtnDeclineRequest.onClick.AddListener(value);
            }
        }
    }

    public UnityAction onTapCancelRequest {
        set {
            if (m_BtnCancelRequest != null) {
                m_BtnCancelRequest.onClick.RemoveAllListeners();
                m_BtnCancelRequest.onClick.AddListener(value);
            }
        }
    }

    /// <summary>
    /// Only name, level, last login, avatar and frame are written here; the signature text is left
    /// as it is.
    /// </summary>
    public void Refresh(FriendData friendData) {
        if (m_TxtName != null) {
            m_TxtName.text = friendData.playerName;
        }
        if (m_TxtLv != null) {
            // Level text is the localized label with the raw level appended, so a label "Lv." and
            // level 12 give "Lv.12".
            m_TxtLv.text = LocalizationManager.GetInstance().GetString("${UI_CHA_27}") + friendData.playerLv;
        }
        if (m_TxtLastLoginTime != null) {
            m_TxtLastLoginTime.text = friendData.lastLoginTime;
        }

        if (m_AvatarIcon != null) {
            m_AvatarIcon.SetupIcon(LegendCharIcon.Create(friendData.avatarCharacter, false));
        }

        // Exactly one frame shows: the friend frame for Friend, the stranger frame for every other
        // relationship.
        if (m_GoFriendFrame != null) {
            m_GoFriendFrame.SetActive(friendData.relationship == FriendData.Relationship.Friend);
        }
        if (m_GoStrangerFrame != null) {
            m_GoStrangerFrame.SetActive(friendData.relationship != FriendData.Relationship.Friend);
        }
    }
}
