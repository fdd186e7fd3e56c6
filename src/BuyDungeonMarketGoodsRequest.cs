/*
 * Builds a code-1051 request, passing the byte position first and the goods id second, the reverse
 * of the constructor's parameter order.
 */
using com.tellaren.legend.net.protocol;

// 购买副本奇遇商店里的商品 1051
public class BuyDungeonMarketGoodsRequest : GRequest {
    public BuyDungeonMarketGoodsRequest(int goodsID, byte position)
    {
        SocketRequest = g.net.GSocketRequest.Build(1051, position, goodsID);
    }
}
