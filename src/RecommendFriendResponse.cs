/*
 * Reads a friend record from parameter 1 and stores it as GameData's LastSearchFriend.
 */
using com.tellaren.legend.net.protocol;

public class RecommendFriendResponse : GResponse
{
	public PFriend Friend;

	protected override void OnGetData()
	{
		base.OnGetData();
		Friend = (SocketResponse.Get(1) as PFriend);
		GameData.GetInstance().LastSearchFriend = Friend;
	}
}
