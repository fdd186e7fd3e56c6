/*
 * Keeps the PPlayer from parameter 1 in Player without touching GameData, logging an error when
 * that slot is null.
 */
using UnityEngine;
using g.net;
public class GetArenaMarketResponse : GResponse
{
    public com.tellaren.legend.net.protocol.PPlayer Player;
    public GetArenaMarketResponse()
        : base()
	{
		
	}

    protected override void OnGetData() {
        base.OnGetData();
        if (this.SocketResponse.Get(1) == null) { Debug.LogError("null"); }
        this.Player = this.SocketResponse.Get(1) as com.tellaren.legend.net.protocol.PPlayer;
        
    }
}
