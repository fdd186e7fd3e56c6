/*
 * Builds a code-1107 request that carries only the md5 string.
 */
using UnityEngine;
using com.tellaren.legend.net.protocol;

// 获取卡池
public class GetGachaRequest : GRequest
{
    public GetGachaRequest(string md5)
    {
        SocketRequest = g.net.GSocketRequest.Build(1107,md5);
    }
}
