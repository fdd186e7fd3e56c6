/// <summary>
/// 获取活动商店商品列表
/// </summary>
public class GetEventMarketRequest : GRequest
{
    /// <summary>
    /// Builds code 1121 with no arguments; the SocketRequest setter then fills RequestID.
    /// </summary>
    public GetEventMarketRequest()
    {
        SocketRequest = g.net.GSocketRequest.Build(1121);
    }
}
