/// <summary>
/// 领取图鉴累计奖励
/// </summary>
public class CumulativeCostRewardReceiveRequest : GRequest
{
    /// <summary>
    /// Builds code 1131 with the reward id as its only argument.
    /// </summary>
    public CumulativeCostRewardReceiveRequest(int id)
    {
        SocketRequest = g.net.GSocketRequest.Build(1131, id);
    }
}
