/*
 * Reads no parameters; it only raises GameData's friend-updated and new-friend-agree flags.
 */
using com.tellaren.legend.net.protocol;

public class NewFriendResponse : GResponse
{
	protected override void OnGetData()
	{
		base.OnGetData();
		GameData.GetInstance().isFriendDataIsUpdated = true;
		GameData.GetInstance().isHasNewFriendAgree = true;
	}
}
