/// <summary>
/// 获取IAP图鉴排行榜
/// </summary>
public class GetCollectionTopRankRequest : GRequest
{
    /// <summary>
    /// Builds code 1139 with no arguments; the SocketRequest setter then fills RequestID.
    /// </summary>
    public GetCollectionTopRankRequest()
    {
        SocketRequest = g.net.GSocketRequest.Build(1139);
    }
}
