/*
 * Builds a code-1007 request from the friend's id bytes and, at construction, records that id in
 * GameData.LastDeleteFriendId.
 */
using com.tellaren.legend.net.protocol;

/// <summary>
/// 删除朋友
/// </summary>
public class FriendDeleteRequest : GRequest
{
    public FriendDeleteRequest(FriendData friendData)
    {
        PUploadParams1 param = new PUploadParams1();
        param.targetIdBytes = friendData.id;
        SocketRequest = g.net.GSocketRequest.Build(1007,param);
        GameData.GetInstance().LastDeleteFriendId = friendData.id;
    }
}
