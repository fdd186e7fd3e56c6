/*
 * Builds a request with code 1091 carrying the given id as its sole parameter.
 */
using g.net;
using g.utils;
using g;
using com.tellaren.legend.net.protocol;


public class GoldExchangeRequest:GRequest
{
	public GoldExchangeRequest(int id)
	{
		//请求操作码
		SocketRequest= GSocketRequest.Build(1091,id);
	}
}
