// 购买天梯次数
public class BuyTournamentBattleTimesRequest : GRequest
{
    /// <summary>
    /// Builds code 1101 with no arguments; the SocketRequest setter then fills RequestID.
    /// </summary>
    public BuyTournamentBattleTimesRequest()
    {
        // 购买天梯次数
        SocketRequest = g.net.GSocketRequest.Build(1101);
    }
}
