/*
 * Builds request 1087, which carries no parameters.
 */
using g.net;
using g.utils;
using g;
using com.tellaren.legend.net.protocol;

public class RefreshArenaMarketRequest:GRequest
{
	public RefreshArenaMarketRequest()
	{

		//请求操作码
		SocketRequest= GSocketRequest.Build(1087);
	}
}
