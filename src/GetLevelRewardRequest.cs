/*
 * Places the level in PUploadParams1.targetId and builds a code-1070 request from it.
 */
using com.tellaren.legend.net.protocol;

/// <summary>
/// 领取达到等级的奖励
/// </summary>
public class GetLevelRewardRequest : GRequest
{
    public GetLevelRewardRequest(int level)
    {
        PUploadParams1 param = new PUploadParams1();
        param.targetId = level;
        SocketRequest = g.net.GSocketRequest.Build(1070,param);
    }
}
