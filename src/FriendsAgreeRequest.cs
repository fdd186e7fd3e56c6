/*
 * Builds a code-1080 request from the friend's id bytes and, at construction, records that id in
 * GameData.LastAgreeFriendId.
 */
using com.tellaren.legend.net.protocol;

/// <summary>
/// 同意朋友
/// </summary>
public class FriendsAgreeRequest : GRequest
{
    public FriendsAgreeRequest(FriendData friendData)
    {
        PUploadParams1 param = new PUploadParams1();
        param.targetIdBytes = friendData.id;
        SocketRequest = g.net.GSocketRequest.Build(1080,param);
        GameData.GetInstance().LastAgreeFriendId = friendData.id;
    }
}
