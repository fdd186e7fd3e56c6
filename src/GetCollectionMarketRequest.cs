/// <summary>
/// 获取图鉴商店商品列表
/// </summary>
public class GetCollectionMarketRequest : GRequest
{
    /// <summary>
    /// Builds code 1134 with no arguments; the SocketRequest setter then fills RequestID.
    /// </summary>
    public GetCollectionMarketRequest()
    {
        SocketRequest = g.net.GSocketRequest.Build(1134);
    }
}
