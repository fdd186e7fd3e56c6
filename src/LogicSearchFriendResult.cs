using UnityEngine;
using Libra.Unity;
using Libra.Unity.UI;

/// <summary>
/// Popup showing a found player with a button to send a friend request.
/// </summary>
public class LogicSearchFriendResult : LIBUnityUIObj<UISearchFriendResult> {

    private FriendData m_FriendData;

    public LogicSearchFriendResult(FriendData friendData) {
        m_FriendData = friendData;
    }

    protected override void OnCreate() {
        base.OnCreate();

        SetPrefab("UI/Friend/UISearchFriendResult");

        UIScript.onTapEsc = Finish;

        UIScript.onTapSendRequest = delegate() {
            NetworkManager.GetHandler().SendRequest(new SendFriendRequest(m_FriendData));
        };

        UIScript.Refresh(m_FriendData);

        // Any 1004 response closes this popup, even one caused by another screen's request.
        NetworkManager.GetHandler().RegisterResponseReceiver(1004, OnMsgResponse);
    }

    protected override void OnDestroy() {
        base.OnDestroy();

        NetworkManager.GetHandler().CancelResponseReceiver(1004, OnMsgResponse);
    }

    protected override bool GetPop() {
        return true;
    }

    private void OnMsgResponse(LResponse response) {
        Finish();
    }
}
