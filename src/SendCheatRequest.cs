using g.net;
using g.utils;
using g;
using g.debug;
using com.tellaren.legend.net.protocol;
using LC.Mobile;

public class SendCheatRequest:GRequest
{
	public SendCheatRequest(int index, string param="")
	{
		//请求操作码
		SocketRequest= GSocketRequest.Build(1111, index, param);
	}
}
