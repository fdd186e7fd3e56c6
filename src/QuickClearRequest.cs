/*
 * Builds request 1083 with the level id, repeat count and battle formation as parameters, in that
 * order.
 */
using g.net;
using g.utils;
using g;
using com.tellaren.legend.net.protocol;




public class QuickClearRequest:GRequest
{
	public QuickClearRequest(int levelID,int times,PBattleFormation formation)
	{
		//请求操作码
		SocketRequest= GSocketRequest.Build(1083,levelID,times,formation);
	}
}
