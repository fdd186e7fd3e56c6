/*
 * Only captures parameter 1 as a PPlayer in Player; this handler does no merging into GameData.
 */
using UnityEngine;
using g.net;
public class EventShopBuyItemResponse : GResponse
{
    public com.tellaren.legend.net.protocol.PPlayer Player;

    public EventShopBuyItemResponse()
        : base()
    {

    }

    protected override void OnGetData()
    {
        base.OnGetData();
        this.Player = this.SocketResponse.Get(1) as com.tellaren.legend.net.protocol.PPlayer;
    }
}
