/// <summary>
/// 获取签到数据
/// </summary>
public class GetDailySignInInfoRequest : GRequest
{
    /// <summary>
    /// Builds code 1029 with no arguments; the SocketRequest setter then fills RequestID.
    /// </summary>
    public GetDailySignInInfoRequest()
    {
        SocketRequest = g.net.GSocketRequest.Build(1029);
    }
}
