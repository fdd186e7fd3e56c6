/*
 * Only sets GameData.isFriendDataIsUpdated to true; the friend list itself is not edited here.
 */
using UnityEngine;
using g.net;

public class NotifyDeleteFriendResponse : GResponse
{
	public NotifyDeleteFriendResponse() : base()
	{
		
	}
	
	protected override void OnGetData()
	{
        base.OnGetData();
        GameData.GetInstance().isFriendDataIsUpdated = true;
	}
}
