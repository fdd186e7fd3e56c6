/// <summary>
/// 领取全服图鉴奖励
/// </summary>
public class GetCollectionAllRewardRequest : GRequest
{
    /// <summary>
    /// Builds code 1136 with the reward id as its only argument.
    /// </summary>
    public GetCollectionAllRewardRequest(int id)
    {
        SocketRequest = g.net.GSocketRequest.Build(1136, id);
    }
}
