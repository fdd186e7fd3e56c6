/// <summary>
/// 获取IAP图鉴自己排行榜
/// </summary>
public class GetCollectionSelfRankRequest : GRequest
{
    /// <summary>
    /// Builds code 1138 with no arguments; the SocketRequest setter then fills RequestID.
    /// </summary>
    public GetCollectionSelfRankRequest()
    {
        SocketRequest = g.net.GSocketRequest.Build(1138);
    }
}
