// 查询角斗场商城列表
public class GetArenaMarketRequest : GRequest
{
    /// <summary>
    /// Builds code 1086 with no arguments; the SocketRequest setter then fills RequestID.
    /// </summary>
    public GetArenaMarketRequest()
    {
        // 查询角斗场商城
        SocketRequest = g.net.GSocketRequest.Build(1086);
    }
}
