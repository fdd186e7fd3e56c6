/// <summary>
/// 获取玩家信息
/// </summary>
public class GetPlayerDataRequest : GRequest
{
    /// <summary>
    /// Builds code 1012 with no arguments; the SocketRequest setter then fills RequestID.
    /// </summary>
    public GetPlayerDataRequest()
    {
        SocketRequest = g.net.GSocketRequest.Build(1012);
    }
}
