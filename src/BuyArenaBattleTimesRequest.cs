// 购买角斗场次数
public class BuyArenaBattleTimesRequest : GRequest
{
    /// <summary>
    /// Builds code 1062 with no arguments; the SocketRequest setter then fills RequestID.
    /// </summary>
    public BuyArenaBattleTimesRequest()
    {
        // 购买角斗场次数
        SocketRequest = g.net.GSocketRequest.Build(1062);
    }
}
