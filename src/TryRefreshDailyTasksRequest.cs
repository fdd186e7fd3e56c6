/*
 * Builds request 1113, which carries no parameters.
 */
using g.net;
using g.utils;
using com.tellaren.legend.net.protocol;


public class TryRefreshDailyTasksRequest:GRequest
{
	public TryRefreshDailyTasksRequest ()
	{
		//请求操作码
		SocketRequest=GSocketRequest.Build(1113);
	}
}
