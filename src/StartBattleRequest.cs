/*
 * Builds request 1014 from a PUploadParams1 holding the level id as templateId and the friend's
 * position, followed by the battle formation.
 */
using System;
using g.net;
using g.utils;
using g;
using com.tellaren.legend.net.protocol;

public class StartBattleRequest:GRequest
{
	public StartBattleRequest(int levelID,SByte[] friendID,int friendPostion,PBattleFormation battleFormation)
	{
		UnityEngine.Debug.Log("levelID:"+levelID);
		//请求操作参数
		PUploadParams1 pUploadParams1=new PUploadParams1();
		pUploadParams1.position=friendPostion;
		pUploadParams1.templateId=levelID;
		// A null friend id leaves targetIdBytes unset, so only position and templateId are filled.
		if(friendID!=null)
		{
			pUploadParams1.targetIdBytes=friendID;
		}
		//请求操作码
		SocketRequest= GSocketRequest.Build(1014,pUploadParams1,battleFormation);
	}
}
