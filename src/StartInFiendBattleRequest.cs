using g.net;
using g.utils;
using g;
using g.debug;
using com.tellaren.legend.net.protocol;
using LC.Mobile;

public class StartInFiendBattleRequest:GRequest
{
	/// <summary>
	/// Only the formation is sent, with no level id.
	/// </summary>
	public StartInFiendBattleRequest(PBattleFormation battleFormation)
	{
		//请求操作码
		SocketRequest= GSocketRequest.Build(1097,battleFormation);
	}
}
