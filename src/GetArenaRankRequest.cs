/*
 * Puts the version into ver and the page into num of one PUploadParams1, then builds a code-1044
 * request from it.
 */
using com.tellaren.legend.net.protocol;

/// <summary>
/// 角斗场列表请求
/// </summary>
public class GetArenaRankRequest : GRequest
{
    public GetArenaRankRequest(int version,int page)
    {
        PUploadParams1 param = new PUploadParams1();
        param.ver = version;
        param.num = page;
        SocketRequest = g.net.GSocketRequest.Build(1044,param);
    }
}
