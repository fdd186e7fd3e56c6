// 通过天梯系统信息
public class GetTournamentDataRequest : GRequest
{
    /// <summary>
    /// Builds code 1106 with no arguments; the SocketRequest setter then fills RequestID.
    /// </summary>
    public GetTournamentDataRequest()
    {
        // 通过天梯系统信息
        SocketRequest = g.net.GSocketRequest.Build(1106);
    }
}
