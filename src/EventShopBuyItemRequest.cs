/// <summary>
/// 购买道具 (活动商店)
/// </summary>
public class EventShopBuyItemRequest : GRequest
{
    /// <summary>
    /// 购买道具 (活动商店)
    /// </summary>
    /// <param name="eventID">活动ID</param>
    /// <param name="num">购买数量</param>
    public EventShopBuyItemRequest(int eventID, short num)
    {
        // eventID is written before num.
        SocketRequest = g.net.GSocketRequest.Build(1122, eventID, num);
    }
}
