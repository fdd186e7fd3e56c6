/// <summary>
/// 道具市场刷新请求
/// </summary>
public class GetItemMarketRequest : GRequest 
{
    /// <summary>
    /// Builds code 1059 with no arguments; the SocketRequest setter then fills RequestID.
    /// </summary>
    public GetItemMarketRequest()
    {
        SocketRequest = g.net.GSocketRequest.Build(1059);
    }
}
