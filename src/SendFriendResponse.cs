using UnityEngine;
using g.net;

public class SendFriendResponse : GResponse
{
	public SendFriendResponse() : base()
	{
		
	}
	
	/// <summary>
	/// Needs a prior FriendsSearchResponse, because LastSearchFriend is dereferenced here.
	/// </summary>
	protected override void OnGetData()
	{
        base.OnGetData();
        // The entry is an outgoing, unconfirmed request, which quick-reject never removes.
        GameData.GetInstance().LastSearchFriend.isSender = true;
        GameData.GetInstance().LastSearchFriend.friendRelation = false;
        GameData.GetInstance().FriendList.Add(GameData.GetInstance().LastSearchFriend);
	}
}
