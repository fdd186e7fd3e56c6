/// <summary>
/// 购买道具市场的道具
/// </summary>
public class BuyItemMarketRequest : GRequest
{
    /// <summary>
    /// Sends the goods' position before its shopId under code 1061; goodsData must be non-null.
    /// </summary>
    public BuyItemMarketRequest(GoodsData goodsData)
    {
        SocketRequest = g.net.GSocketRequest.Build(1061, goodsData.position, goodsData.shopId);
    }
}
