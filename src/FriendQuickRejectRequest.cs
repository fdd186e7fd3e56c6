// 快速拒绝朋友系统
public class FriendQuickRejectRequest : GRequest
{
    /// <summary>
    /// Builds code 1081 with no arguments; the SocketRequest setter then fills RequestID.
    /// </summary>
    public FriendQuickRejectRequest()
    {
        SocketRequest = g.net.GSocketRequest.Build(1081);
    }
}
