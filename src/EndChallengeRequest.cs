// 结束本地角斗场战斗
public class EndChallengeRequest : GRequest
{
    /// <summary>
    /// Builds code 1096 with no arguments; the SocketRequest setter then fills RequestID.
    /// </summary>
    public EndChallengeRequest()
    {
        // 结束本地角斗场战斗
        SocketRequest = g.net.GSocketRequest.Build(1096);
    }
}
