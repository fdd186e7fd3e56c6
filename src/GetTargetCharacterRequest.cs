/*
 * Builds a code-1089 request from player id bytes and a character id. The FriendData overload
 * reads both from the friend, so the friend's avatarCharacter must be non-null.
 */
using com.tellaren.legend.net.protocol;


public class GetTargetCharacterRequest : GRequest
{
    public GetTargetCharacterRequest(FriendData friendData) :
            this(friendData.id,friendData.avatarCharacter.id)
    {
    }

    /// <summary>
    /// 获取朋友等信息
    /// </summary>
    public GetTargetCharacterRequest(sbyte[] pid,int cid)
    {
        SocketRequest = g.net.GSocketRequest.Build(1089,pid,cid);
    }
}
