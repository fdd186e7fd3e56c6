/// <summary>
/// 每日签到
/// </summary>
public class DailySignInRequest : GRequest
{
    /// <summary>
    /// Builds code 1030 with no arguments; the SocketRequest setter then fills RequestID.
    /// </summary>
    public DailySignInRequest()
    {
        SocketRequest = g.net.GSocketRequest.Build(1030);
    }
}
