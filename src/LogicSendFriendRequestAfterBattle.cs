using UnityEngine;
using Libra.Unity;
using Libra.Unity.UI;

/// <summary>
/// Post-battle popup offering a friend request to the given player.
/// </summary>
public class LogicSendFriendRequestAfterBattle : LIBUnityUIObj<UISendFriendRequestAfterBattle> {

    private FriendData m_FriendData;

    public LogicSendFriendRequestAfterBattle(FriendData friendData) {
        m_FriendData = friendData;
    }

    protected override void OnCreate() {
        base.OnCreate();

        SetPrefab("UI/Friend/UISendFriendRequestAfterBattle");
        UIScript.onTapEsc = Finish;
        UIScript.onTapSendRequest = delegate () {
            NetworkManager.GetHandler().SendRequest(new SendFriendRequest(m_FriendData));
        };

        UIScript.Refresh(m_FriendData);

        // Closes on any 1004 response, including ones not caused by this popup's own request.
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
