/*
 * Stores the PFriend at parameter 1 as GameData.LastSearchFriend, which SendFriendResponse later
 * adds to FriendList.
 */
using UnityEngine;
using g.net;

public class FriendsSearchResponse : GResponse
{
	public FriendsSearchResponse() : base()
	{
		
	}
	
	protected override void OnGetData()
	{
        base.OnGetData();
        GameData.GetInstance().LastSearchFriend = this.SocketResponse.Get(1) as com.tellaren.legend.net.protocol.PFriend;
	}
}
