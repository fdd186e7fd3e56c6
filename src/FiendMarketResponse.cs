/*
 * Holds the PPlayer sent as parameter 1 in Player; GameData is not updated by this handler.
 */
using UnityEngine;
using g.net;
public class FiendMarketResponse : GResponse
{
    public com.tellaren.legend.net.protocol.PPlayer Player;

    public FiendMarketResponse()
        : base()
    {

    }

    protected override void OnGetData()
    {
        base.OnGetData();
        this.Player = this.SocketResponse.Get(1) as com.tellaren.legend.net.protocol.PPlayer;
    }
}
