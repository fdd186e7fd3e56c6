using g.net;
using g.utils;
using g;
using g.debug;
using com.tellaren.legend.net.protocol;
using LC.Mobile;

public class RefreshArenaMarketRequest:GRequest
{
	/// <summary>
	/// Builds request 1087 with no parameters.
	/// </summary>
	public RefreshArenaMarketRequest()
	{

		//请求操作码
		SocketRequest= GSocketRequest.Build(1087);
	}
}
