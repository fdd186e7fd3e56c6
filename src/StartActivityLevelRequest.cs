/*
 * Builds request 1033 from a PUploadParams1 holding the level id as templateId and the friend's
 * position, followed by the battle formation.
 */
using System;
using g.net;
using g.utils;
using g;
using com.tellaren.legend.net.protocol;

public class StartActivityLevelRequest:GRequest
{
	public StartActivityLevelRequest(int levelID,SByte[] friendID,int friendPostion,PBattleFormation battleFormation)
	{
		UnityEngine.Debug.Log("levelID:"+levelID);
		//请求操作参数
		PUploadParams1 pUploadParams1=new PUploadParams1();
		pUploadParams1.position=friendPostion;
		pUploadParams1.templateId=levelID;
		// With no friend the id is passed as null and targetIdBytes keeps its default.
		if(friendID!=null)
		{
			pUploadParams1.targetIdBytes=friendID;
		}
		//请求操作码
		SocketRequest= GSocketRequest.Build(1033,pUploadParams1,battleFormation);
	}
}
