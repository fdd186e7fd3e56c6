// 通过Query搜索朋友系统
public class FriendsSearchRequest : GRequest
{
    /// <summary>
    /// Builds code 1079 with the uid string as its only argument.
    /// </summary>
    public FriendsSearchRequest(string uid)
    {
        SocketRequest = g.net.GSocketRequest.Build(1079, uid);
    }
}
