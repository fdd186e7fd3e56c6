// 朋友天梯排行榜
public class GetFriendTournamentRankRequest : GRequest
{
    /// <summary>
    /// Builds code 1105 with no arguments; the SocketRequest setter then fills RequestID.
    /// </summary>
    public GetFriendTournamentRankRequest()
    {
        // 通过朋友天梯排行榜信息
        SocketRequest = g.net.GSocketRequest.Build(1105);
    }
}
