/// <summary>
/// 获得邮件请求
/// </summary>
public class GetMailsRequest : GRequest
{
    /// <summary>
    /// Reads lastMailId from GameData when constructed and sends it as the only argument of code
    /// 1003.
    /// </summary>
    public GetMailsRequest()
    {
        int mailId = GameData.GetInstance().lastMailId;
        SocketRequest = g.net.GSocketRequest.Build(1003, mailId);
    }
}
