/*
 * Merges the PPlayer at parameter 1 into GameData, then reads the DateTime at parameter 2 and
 * copies it to GameData.nextItemMarketRefreshTime.
 */
using UnityEngine;
using g.net;
public class GetItemMarketResponse : GResponse
{
    public com.tellaren.legend.net.protocol.PPlayer Player = new com.tellaren.legend.net.protocol.PPlayer();
    public System.DateTime NextRefreshTime;
    public GetItemMarketResponse()
        : base()
	{
		
	}
	
	protected override void OnGetData()
    {
        base.OnGetData();
        // This overwrites the PPlayer created with the instance; a mismatched slot makes Player
        // null.
        this.Player = this.SocketResponse.Get(1) as com.tellaren.legend.net.protocol.PPlayer;
        GameData.GetInstance().PlayerReplace2(this.Player);

        this.NextRefreshTime = this.SocketResponse.GetDateTime(2);
        GameData.GetInstance().nextItemMarketRefreshTime = this.NextRefreshTime;
    }

}
