/*
 * Marks as a friend the first FriendList entry whose id IsSamePid matches
 * GameData.LastAgreeFriendId; if none matches, nothing changes.
 */
using UnityEngine;
using g.net;

public class FriendsAgreeResponse : GResponse
{
	public FriendsAgreeResponse() : base()
	{
		
	}
	
	protected override void OnGetData()
	{
        base.OnGetData();
        foreach (com.tellaren.legend.net.protocol.PFriend f1 in GameData.GetInstance().FriendList)
        {
            if (GameData.GetInstance().IsSamePid(f1.friendId, GameData.GetInstance().LastAgreeFriendId))
            {
                f1.friendRelation = true;
                break;
            }
        }
	}
}
