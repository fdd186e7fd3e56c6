/*
 * Packs the difficulty into type and the level into templateId of one PUploadParams1, then builds
 * a code-1119 request with it followed by the formation.
 */
using com.tellaren.legend.net.protocol;
using UnityEngine;



public class StartDungeonActivityBattleRequest : GRequest {

    public StartDungeonActivityBattleRequest(sbyte[] friendID, int difficulty, int level, PBattleFormation formation)
	{
		PUploadParams1 param = new PUploadParams1();

        if(friendID != null)
        {
            param.targetIdBytes = friendID;
        }

		param.type = difficulty;
		param.templateId = level;
		// formation must be non-null, since its members are read here for the log.
		Debug.Log("diff:"+difficulty+"level:"+level+ "formation:"+formation.member0+" "+formation.member1);
		SocketRequest = g.net.GSocketRequest.Build(1119,param,formation);
	}
}
