/*
 * Builds request 1060, which carries no parameters.
 */
using g.net;
using g.utils;
using g;
using com.tellaren.legend.net.protocol;

public class UpdateItemMarketRequest:GRequest
{
	public UpdateItemMarketRequest()
	{
		//请求操作码
		SocketRequest= GSocketRequest.Build(1060);
	}
}
