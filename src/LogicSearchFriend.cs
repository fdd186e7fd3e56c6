using UnityEngine;
using com.tellaren.legend.net.protocol;
using Libra.Unity;
using Libra.Unity.UI;

/// <summary>
/// Popup that sends a search by player id and, on the reply, swaps itself for the result popup.
/// </summary>
public class LogicSearchFriend : LIBUnityUIObj<UISearchFriend> {

    protected override void OnCreate() {
        base.OnCreate();

        SetPrefab("UI/Friend/UISearchFriend");

        UIScript.onTapEsc = Finish;

        UIScript.onTapSearch = delegate (string uid) {
            Debug.Log("Search Friend " + uid);
            NetworkManager.GetHandler().SendRequest(new FriendsSearchRequest(uid));
        };

        NetworkManager.GetHandler().RegisterResponseReceiver(1079, OnMsgResponse);
    }

    protected override void OnDestroy() {
        base.OnDestroy();
        NetworkManager.GetHandler().CancelResponseReceiver(1079, OnMsgResponse);
    }

    protected override bool GetPop() {
        return true;
    }

    private void OnMsgResponse(LResponse response) {
        var r = response as FriendsSearchResponse;

        // The result is read from GameData, not from the response object.
        Finish();
        LegendRoot.GetInstance().ActiveObj(new LogicSearchFriendResult(GameData.GetInstance().lastSearchFriendData));
    }
}
