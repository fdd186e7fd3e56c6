/*
 * Puts the summon count into PUploadParams1.num and builds code 1009 with that and the isFree
 * flag.
 */
using com.tellaren.legend.net.protocol;

// 通过钻石召唤角色系统
public class GemSummonCharacterRequest : GRequest
{
    public GemSummonCharacterRequest(int num, bool isFree)
    {
        PUploadParams1 param = new PUploadParams1();
        param.num = num;

        SocketRequest = g.net.GSocketRequest.Build(1009, param, isFree);
    }
}
