/*
 * Puts the summon count into PUploadParams1.num and builds a code-1008 request from it.
 */
using com.tellaren.legend.net.protocol;

// 通过时间召唤角色系统
public class FriendshipSummonCharacterRequest : GRequest
{
    public FriendshipSummonCharacterRequest(int num)
    {
        PUploadParams1 param = new PUploadParams1();
        param.num = num;
        SocketRequest = g.net.GSocketRequest.Build(1008, param);
    }
}
