/*
 * Builds request 1097 with the battle formation as its only parameter.
 */
using g.net;
using g.utils;
using g;
using com.tellaren.legend.net.protocol;

public class StartInFiendBattleRequest:GRequest
{
	public StartInFiendBattleRequest(PBattleFormation battleFormation)
	{
		//请求操作码
		SocketRequest= GSocketRequest.Build(1097,battleFormation);
	}
}
