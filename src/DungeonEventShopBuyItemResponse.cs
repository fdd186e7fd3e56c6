/*
 * Keeps parameter 1, cast to PPlayer, in Player without touching GameData; a missing or mismatched
 * value leaves Player null.
 */
using UnityEngine;
using g.net;
public class DungeonEventShopBuyItemResponse : GResponse
{
    public com.tellaren.legend.net.protocol.PPlayer Player;

    public DungeonEventShopBuyItemResponse()
        : base()
    {

    }

    protected override void OnGetData()
    {
        base.OnGetData();
        this.Player = this.SocketResponse.Get(1) as com.tellaren.legend.net.protocol.PPlayer;
    }
}
