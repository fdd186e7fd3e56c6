using UnityEngine;
using System.Collections.Generic;
using Libra.Unity.UI;

/// <summary>
/// List of friend rows that forwards each row's buttons to one handler per action, passing that
/// row's FriendData.
/// </summary>
public class ComSelectFriend : ComSelect {

    public delegate void FriendAction(FriendData friendData);

    /// <summary>
    /// Handlers start as empty lambdas so they can be invoked without a null check before a caller
    /// assigns them.
    /// </summary>
    public FriendAction onSelectFriend = friendData => { };

    public FriendAction onTapWriteMail = friendData => { };
    public FriendAction onTapDeleteFriend = friendData => { };
    public FriendAction onTapAgreeRequest = friendData => { };
    public FriendAction onTapDeclineRequest = friendData => { };
    public FriendAction onTapCancelRequest = friendData => { };

    protected override void OnInit() {

    }

    protected override void OnIconRefresh(Dictionary<IconView, ComIcon> dic) {
        foreach (var kv in dic) {
            // Assumes each icon's obj is a FriendData and each row component is a ComFriend;
            // anything else throws here.
            FriendData friendData = (FriendData)kv.Key.obj;
            ComFriend comFriend = (ComFriend)kv.Value;

            // Each lambda captures this iteration's friendData, so each button reports its own
            // row.
            comFriend.onTapWriteMail = delegate() {
                onTapWriteMail(friendData);
            };
            
            comFriend.onTapDeleteFriend = delegate() {
                onTapDeleteFriend(friendData);
            };

            comFriend.onTapAgreeRequest = delegate() {
                onTapAgreeRequest(friendData);
            };
            
            comFriend.onTapDeclineRequest = delegate() {
                onTapDeclineRequest(friendData);
            };
            
            comFriend.onTapCancelRequest = delegate() {
                onTapCancelRequest(friendData);
            };
        }
    }

    protected override void OnTapIcon(IconView iconView) {
        onSelectFriend((FriendData)iconView.obj);
    }
}
