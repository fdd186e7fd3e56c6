/// <summary>
/// 购买道具 (图鉴商店)
/// </summary>
public class CollectionShopBuyItemRequest : GRequest
{
    /// <summary>
    /// 购买道具 (图鉴商店)
    /// </summary>
    /// <param name="eventID">活动ID</param>
    /// <param name="position">商店道具ID (单独购买为0）</param>
    public CollectionShopBuyItemRequest(int eventID, short position)
    {
        // position is written before eventID, which is the reverse of the constructor's argument
        // order.
        SocketRequest = g.net.GSocketRequest.Build(1133, position, eventID);
    }
}
