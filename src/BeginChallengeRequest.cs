// 开始本地角斗场战斗
public class BeginChallengeRequest : GRequest
{
    /// <summary>
    /// Builds code 1095 with no arguments; the SocketRequest setter also fills RequestID.
    /// </summary>
    public BeginChallengeRequest()
    {
        // 开始本地角斗场战斗
        SocketRequest = g.net.GSocketRequest.Build(1095);
    }
}
