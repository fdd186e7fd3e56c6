using UnityEngine;
using System.Collections.Generic;
using Libra.Unity.UI;

/// <summary>
/// Icon view that carries a FriendData in obj and draws it through a ComFriend.
/// </summary>
public class LegendFriendIcon : IconView {

    private ComFriend m_ComFriend;

    /// <summary>
    /// Private constructor: instances come only from the Create methods, which always set obj.
    /// </summary>
    private LegendFriendIcon() {
    }

    private FriendData m_FriendData {
        get {
            return (FriendData)obj;
        }
    }

    /// <summary>
    /// The bound component must be a ComFriend, or the cast throws.
    /// </summary>
    public override void OnView() {
        m_ComFriend = (ComFriend)comIcon;
        m_ComFriend.Refresh(m_FriendData);
    }

    public static IconView Create(FriendData friendData) {
        LegendFriendIcon iconView = new LegendFriendIcon();
        iconView.obj = friendData;
        return iconView;
    }

    /// <summary>
    /// An empty list gives an empty result; one view is made per entry, in order.
    /// </summary>
    public static List<IconView> Create(List<FriendData> friendDataList) {
        List<IconView> iconViewList = new List<IconView>();
        foreach (var friendData in friendDataList) {
            LegendFriendIcon iconView = new LegendFriendIcon();
            iconView.obj = friendData;
            iconViewList.Add(iconView);
        }
        return iconViewList;
    }
}
