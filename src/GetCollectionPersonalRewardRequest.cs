/// <summary>
/// 领取个人图鉴奖励
/// </summary>
public class GetCollectionPersonalRewardRequest : GRequest
{
    /// <summary>
    /// Builds code 1137 with the reward id as its only argument.
    /// </summary>
    public GetCollectionPersonalRewardRequest(int id)
    {
        SocketRequest = g.net.GSocketRequest.Build(1137, id);
    }
}
