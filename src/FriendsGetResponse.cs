/*
 * Replaces GameData.FriendList with the friends list inside the PDownloadParams at parameter 1.
 */
using UnityEngine;
using g.net;

public class FriendsGetResponse : GResponse
{
	public FriendsGetResponse() : base()
	{
		
	}
	
	protected override void OnGetData()
	{
        base.OnGetData();
        // With only one parameter the existing list is kept as is.
        if (SocketResponse.ParamsLength() > 1)
        {
            com.tellaren.legend.net.protocol.PDownloadParams dp = this.SocketResponse.Get(1) as com.tellaren.legend.net.protocol.PDownloadParams;
            GameData.GetInstance().FriendList = dp.friends;
        }
	}
}
