/*
 * Builds a code-1006 request that carries no arguments at all.
 */
using com.tellaren.legend.net.protocol;

/// <summary>
/// 获取全部朋友列表
/// </summary>
public class FriendsGetRequest : GRequest
{
    public FriendsGetRequest()
    {
        SocketRequest = g.net.GSocketRequest.Build(1006);
    }
}
