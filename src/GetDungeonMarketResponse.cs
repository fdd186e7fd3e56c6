/*
 * Keeps the PPlayer from parameter 1 in Player only; if parameter 1 is null an error is logged and
 * Player becomes null.
 */
using UnityEngine;
using g.net;
public class GetDungeonMarketResponse : GResponse
{
    public com.tellaren.legend.net.protocol.PPlayer Player;

    public GetDungeonMarketResponse()
        : base()
    {

    }

    protected override void OnGetData()
    {
        base.OnGetData();
        if (this.SocketResponse.Get(1) == null)
        {
            Debug.LogError("null");
        }
        this.Player = this.SocketResponse.Get(1) as com.tellaren.legend.net.protocol.PPlayer;
    }
}
