/// <summary>
/// 领取IAP图鉴累计奖励
/// </summary>
public class CumulativePurchaseRewardRequest : GRequest
{
    /// <summary>
    /// Builds code 1132 with the reward id as its only argument.
    /// </summary>
    public CumulativePurchaseRewardRequest(int id)
    {
        SocketRequest = g.net.GSocketRequest.Build(1132, id);
    }
}
