/*
 * Packs the difficulty into type and the level into templateId of one PUploadParams1, then builds
 * a code-1037 request with it followed by the formation.
 */
using com.tellaren.legend.net.protocol;
using UnityEngine;



public class StartDungeonBattleRequest : GRequest {

    public StartDungeonBattleRequest(sbyte[] friendID, int difficulty, int level, PBattleFormation formation)
	{
		PUploadParams1 param = new PUploadParams1();

        // When friendID is null, targetIdBytes keeps whatever default PUploadParams1 gives it.
        if(friendID != null)
        {
            param.targetIdBytes = friendID;
        }

		param.type = difficulty;
		param.templateId = level;
		Debug.Log("diff:"+difficulty+"level:"+level+ "formation:"+formation.member0+" "+formation.member1);
		SocketRequest = g.net.GSocketRequest.Build(1037,param,formation);
	}
}
