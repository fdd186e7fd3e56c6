/// <summary>
/// 购买道具 (活动商店)
/// </summary>
public class DungeonEventShopBuyItemRequest : GRequest
{
    /// <summary>
    /// 购买道具 
    /// </summary>
    /// <param name="eventID">活动ID</param>
    /// <param name="num">购买数量</param>
    public DungeonEventShopBuyItemRequest(int eventID, short num)
    {
        // eventID is written before num.
        SocketRequest = g.net.GSocketRequest.Build(1120, eventID, num);
    }
}
