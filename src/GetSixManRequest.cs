/*
 * Builds a code-1015 request that carries no arguments at all.
 */
using com.tellaren.legend.net.protocol;

/// <summary>
/// 获得六人
/// </summary>
public class GetSixManRequest : GRequest
{
    public GetSixManRequest()
    {
        SocketRequest = g.net.GSocketRequest.Build(1015);
    }
}
