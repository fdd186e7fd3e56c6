/*
 * Wraps the friend's id bytes in PUploadParams1.targetIdBytes and builds a code-1004 request from
 * it.
 */
using com.tellaren.legend.net.protocol;

public class SendFriendRequest : GRequest
{
    public SendFriendRequest(FriendData data)
    {
        PUploadParams1 param = new PUploadParams1();
        param.targetIdBytes = data.id;
        SocketRequest = g.net.GSocketRequest.Build(1004,param);
    }
}
