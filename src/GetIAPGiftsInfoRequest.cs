/*
 * Builds a code-1092 request that carries no arguments at all.
 */
using com.tellaren.legend.net.protocol;

/// <summary>
/// 消息:获取IAP详情
/// </summary>
public class GetIAPGiftsInfoRequest : GRequest
{
    public GetIAPGiftsInfoRequest()
    {
        SocketRequest = g.net.GSocketRequest.Build(1092);
    }
}
