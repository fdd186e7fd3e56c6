/// <summary>
/// 获取全服图鉴数据
/// </summary>
public class GetCollectionAllRequest : GRequest
{
    /// <summary>
    /// Builds code 1135 with no arguments; the SocketRequest setter then fills RequestID.
    /// </summary>
    public GetCollectionAllRequest()
    {
        SocketRequest = g.net.GSocketRequest.Build(1135);
    }
}
