// 通过天梯排行榜信息
public class GetTournamentRankRequest : GRequest
{
    /// <summary>
    /// Builds code 1103 with no arguments; the SocketRequest setter then fills RequestID.
    /// </summary>
    public GetTournamentRankRequest()
    {
        // 通过天梯排行榜信息
        SocketRequest = g.net.GSocketRequest.Build(1103);
    }
}
