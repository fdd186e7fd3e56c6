/*
 * Puts the PPlayer found at parameter 1 into Player and does no merging into GameData.
 */
using UnityEngine;
using g.net;
public class GetEnergyMarketResponse : GResponse
{
    public com.tellaren.legend.net.protocol.PPlayer Player;

    public GetEnergyMarketResponse()
        : base()
	{
		
	}
	
	protected override void OnGetData()
	{
        base.OnGetData();
        this.Player = this.SocketResponse.Get(1) as com.tellaren.legend.net.protocol.PPlayer;
	}
}
