/// <summary>
/// 购买道具 (能量商店)
/// </summary>
public class EnergyShopBuyItemRequest : GRequest
{
    /// <summary>
    /// 购买道具 (能量商店)
    /// </summary>
    /// <param name="eventID">活动ID</param>
    /// <param name="num">购买数量</param>
    public EnergyShopBuyItemRequest(int eventID, short num)
    {
        // eventID is written before num.
        SocketRequest = g.net.GSocketRequest.Build(1117, eventID, num);
    }
}
