/*
 * Stores parameter 1 as a PPlayer in Player and leaves GameData alone; a value of another type
 * becomes null through the as cast.
 */
using UnityEngine;
using g.net;
public class EnergyShopBuyItemResponse : GResponse
{
    public com.tellaren.legend.net.protocol.PPlayer Player;

    public EnergyShopBuyItemResponse()
        : base()
    {

    }

    protected override void OnGetData()
    {
        base.OnGetData();
        this.Player = this.SocketResponse.Get(1) as com.tellaren.legend.net.protocol.PPlayer;
    }
}
