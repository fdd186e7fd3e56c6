/*
 * Logs the formation's id and leader, then builds request 1011 with the formation as its only
 * parameter.
 */
using g.net;
using g.utils;
using com.tellaren.legend.net.protocol;

public class SaveFormationRequest:GRequest
{
	
	public SaveFormationRequest (PBattleFormation pBattleFormation)
	{
		// A null formation throws here, before any request is built.
		UnityEngine.Debug.Log("z阵容id:"+pBattleFormation.id+ " 保存阵容的leaderID"+pBattleFormation.leader);
		//请求操作码
		SocketRequest=GSocketRequest.Build(1011,pBattleFormation);
	}
}
