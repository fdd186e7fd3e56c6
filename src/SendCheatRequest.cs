/*
 * Builds request 1111 with an index and a string parameter that defaults to empty.
 */
using g.net;
using g.utils;
using g;
using com.tellaren.legend.net.protocol;

public class SendCheatRequest:GRequest
{
	public SendCheatRequest(int index, string param="")
	{
		//请求操作码
		SocketRequest= GSocketRequest.Build(1111, index, param);
	}
}
