/*
 * Builds an ARENA_SHOP_BUY_ITEM request, passing position before goodsID, the reverse of the
 * constructor's order.
 */
using g.net;
using com.tellaren.legend.net.protocol;

//购买竞技场商店物品
public class ArenaShopBuyItemRequest : GRequest
{
    public ArenaShopBuyItemRequest(int goodsID, byte position)
    {
        SocketRequest = GSocketRequest.Build(ProtocolID.ARENA_SHOP_BUY_ITEM, position, goodsID);
    }
}
