/*
 * Reads the PActorContent at parameter 1 and keeps the first character of its characterList as
 * FriendCharacter.
 */
using UnityEngine;
using System.Collections.Generic;
using g.net;

public class GetTargetCharacterResponse : GResponse
{
    public com.tellaren.legend.net.protocol.PCharacter FriendCharacter;
    public List<com.tellaren.legend.net.protocol.PItem> ItemsList = new List<com.tellaren.legend.net.protocol.PItem>();

    public GetTargetCharacterResponse()
        : base()
    {
    }

    protected override void OnGetData()
    {
        base.OnGetData();

        com.tellaren.legend.net.protocol.PActorContent Response_ActorContentResult = this.SocketResponse.Get(1) as com.tellaren.legend.net.protocol.PActorContent;
        if (Response_ActorContentResult != null)
        {
            this.FriendCharacter = Response_ActorContentResult.characterList[0];
            // GameData.friendItems is pointed at this response's ItemsList; both assignments are
            // skipped when parameter 1 is not a PActorContent.
            GameData.GetInstance().friendItems = ItemsList;
        }
    }
}
