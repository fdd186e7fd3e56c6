using UnityEngine;
using System.Collections.Generic;
using com.tellaren.legend.net;
using com.tellaren.legend.net.protocol;
using Libra.Unity;
using Libra.Unity.UI;

public class LogicFriend : LIBUnityUIObj<UIFriend> {

    /// <summary>
    /// Static, so the five-minute refresh timer carries over between openings of this screen.
    /// </summary>
    private static float k_LastGetFriendDataTime;

    protected override void OnCreate() {
        base.OnCreate();

        SetPrefab("UI/Friend/UIFriend");

        UIScript.onTapEsc = Finish;
        UIScript.onTapWriteMail = delegate(FriendData friendData) {
            string name = friendData.playerName;
            m_SendMailLogic = new LogicWriteMail(name);
            LegendRoot.GetInstance().ActiveObj(m_SendMailLogic);
            m_SendMailLogic.onReadyToSendMail = delegate(string title, string content) {
                NetworkManager.GetHandler().SendRequest(new SendMailRequest(friendData.id, title, content));
            };
        };
        UIScript.onTapDeleteFriend = delegate(FriendData friendData) {
            Debug.Log("onTapDeleteFriend " + friendData.id);
            NetworkManager.GetHandler().SendRequest(new FriendDeleteRequest(friendData));
        };
        UIScript.onTapAgreeRequest = delegate(FriendData friendData) {
            Debug.Log("onTapAgreeRequest " + friendData.id);
            // A single accept drops any queued accept-all work so the next 1080 response sends
            // nothing extra.
            m_ReadyToAgreeList.Clear();
            NetworkManager.GetHandler().SendRequest(new FriendsAgreeRequest(friendData));
        };
        UIScript.onTapDeclineRequest = delegate(FriendData friendData) {
            Debug.Log("onTapDeclineRequest " + friendData.id);
            NetworkManager.GetHandler().SendRequest(new FriendDeleteRequest(friendData));
        };
        // Accept-all sends requests one at a time: the first goes now and each 1080 response sends
        // the next queued one.
        UIScript.onTapAgreeAll = delegate {
            Debug.Log("onTapAgreeAll");
            m_ReadyToAgreeList.Clear();
            var friendDataList = GameData.GetInstance().GetFriendDataList();
            foreach (var friendData in friendDataList) {
                if (friendData.relationship == FriendData.Relationship.Agree) {
                    m_ReadyToAgreeList.Add(friendData);
                }
            }

            // With no pending Agree entries no request is sent.
            if (m_ReadyToAgreeList.Count > 0) {
                NetworkManager.GetHandler().SendRequest(new FriendsAgreeRequest(m_ReadyToAgreeList[0]));
                m_ReadyToAgreeList.RemoveAt(0);
            }

        };
        UIScript.onTapDeclineAll = delegate {
            Debug.Log("onTapDeclineAll");
            NetworkManager.GetHandler().SendRequest(new FriendQuickRejectRequest());
        };
        UIScript.onTapCancelRequest = delegate(FriendData friendData) {
            Debug.Log("onTapCancelRequest " + friendData.id);
            NetworkManager.GetHandler().SendRequest(new FriendDeleteRequest(friendData));
        };
        UIScript.onTapSearch = delegate {
            // At 30 or more real friends a dialog is shown instead of the search screen.
            if (getNormalFriendNum() >= 30) {
                LegendRoot.GetInstance().PopConfirmDialog(LocalizationManager.GetInstance().GetString("${15}"), null);
            }
            else {
                LegendRoot.GetInstance().ActiveObj(new LogicSearchFriend());
            }
        };

        // show
        UIScript.ShowFriendList();
        // Refetch when the data is flagged as changed or more than 300 seconds have passed since
        // the last fetch; otherwise build from cached data.
        if (GameData.GetInstance().isFriendDataIsUpdated || Time.time - k_LastGetFriendDataTime > 300f) {
            // Timer and flag are reset before sending so a reopen before the response arrives does
            // not fetch again.
            k_LastGetFriendDataTime = Time.time;
            GameData.GetInstance().isFriendDataIsUpdated = false;

            NetworkManager.GetHandler().SendRequest(new FriendsGetRequest());
        }
        else {
            UIScript.BuildUI();
        }

        // Each receiver registered here must be cancelled with the same id and handler in
        // OnDestroy.
        NetworkManager.GetHandler().RegisterResponseReceiver(1006, OnMsgResponse);
        NetworkManager.GetHandler().RegisterResponseReceiver(1004, OnMsgResponse);
        NetworkManager.GetHandler().RegisterResponseReceiver(1007, OnMsgResponse);
        NetworkManager.GetHandler().RegisterResponseReceiver(1081, OnMsgResponse);
        NetworkManager.GetHandler().RegisterResponseReceiver(1080, OnMsgResponseFriendsAgree);
        NetworkManager.GetHandler().RegisterResponseReceiver(1082, OnMsgSendMailResponse);

    }

    protected override void OnDestroy() {
        base.OnDestroy();

        NetworkManager.GetHandler().CancelResponseReceiver(1006, OnMsgResponse);
        NetworkManager.GetHandler().CancelResponseReceiver(1004, OnMsgResponse);
        NetworkManager.GetHandler().CancelResponseReceiver(1007, OnMsgResponse);
        NetworkManager.GetHandler().CancelResponseReceiver(1081, OnMsgResponse);
        NetworkManager.GetHandler().CancelResponseReceiver(1080, OnMsgResponseFriendsAgree);
        NetworkManager.GetHandler().CancelResponseReceiver(1082, OnMsgSendMailResponse);
    }


    private void OnMsgResponse(LResponse response) {
        UIScript.BuildUI();
    }

    private LogicWriteMail m_SendMailLogic;
    private void OnMsgSendMailResponse(LResponse response) {
        LegendRoot.GetInstance().CancelObj(m_SendMailLogic);
    }

    private List<FriendData> m_ReadyToAgreeList = new List<FriendData>();
    /// <summary>
    /// Rebuilds the list, then continues the accept-all queue.
    /// </summary>
    private void OnMsgResponseFriendsAgree(LResponse response) {
        UIScript.BuildUI();

        if (m_ReadyToAgreeList.Count > 0) {
            NetworkManager.GetHandler().SendRequest(new FriendsAgreeRequest(m_ReadyToAgreeList[0]));
            m_ReadyToAgreeList.RemoveAt(0);
        }
    }

    /// <summary>
    /// Counts only entries whose friendRelation is set, so pending requests are not counted.
    /// </summary>
    private int getNormalFriendNum() {
        int count = 0;
        foreach (PFriend item in GameData.GetInstance().FriendList) {
            if (item.friendRelation) {
                count++;
            }
        }
        return count;
    }
}
