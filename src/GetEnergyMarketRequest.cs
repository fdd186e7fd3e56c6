/// <summary>
/// 获取能量商店商品列表
/// </summary>
public class GetEnergyMarketRequest : GRequest
{
    /// <summary>
    /// Builds code 1123 with no arguments; the SocketRequest setter then fills RequestID.
    /// </summary>
    public GetEnergyMarketRequest()
    {
        SocketRequest = g.net.GSocketRequest.Build(1123);
    }
}
