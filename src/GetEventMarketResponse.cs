/*
 * Assigns the PPlayer at parameter 1 to Player; GameData is not changed here.
 */
using UnityEngine;
using g.net;

public class GetEventMarketResponse : GResponse
{
    public com.tellaren.legend.net.protocol.PPlayer Player;

    public GetEventMarketResponse()
        : base()
	{
		
	}
	
	protected override void OnGetData()
	{
        base.OnGetData();
        this.Player = this.SocketResponse.Get(1) as com.tellaren.legend.net.protocol.PPlayer;
	}
}
