/*
 * Sets GameData's isFriendDataIsUpdated and isHasNewFriendAdded flags to true without reading any
 * parameters.
 */
using UnityEngine;
using g.net;

public class NotifyAddFriendResponse : GResponse
{
	public NotifyAddFriendResponse() : base()
	{
		
	}
	
	protected override void OnGetData()
	{
        base.OnGetData();
        GameData.GetInstance().isFriendDataIsUpdated = true;
        GameData.GetInstance().isHasNewFriendAdded = true;
	}
}
