/*
 * Builds request 1093 from a PUploadParams1 holding only the level id as templateId, plus the
 * formation; no friend position or id is set.
 */
using g.net;
using g.utils;
using g;
using com.tellaren.legend.net.protocol;

public class StartMainCharacterBattleRequest:GRequest
{
	public StartMainCharacterBattleRequest(int levelID,PBattleFormation battleFormation)
	{
		UnityEngine.Debug.Log("levelID:"+levelID);
		//请求操作参数
		PUploadParams1 pUploadParams1=new PUploadParams1();
		pUploadParams1.templateId=levelID;
		//请求操作码
		SocketRequest= GSocketRequest.Build(1093,pUploadParams1,battleFormation);
	}
}
