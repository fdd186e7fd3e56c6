/*
 * Builds request 1124 carrying the level id as its only parameter.
 */
using g.net;
using g.utils;
using g;
using com.tellaren.legend.net.protocol;

public class PropLockDailyLevelRequest:GRequest
{
	public PropLockDailyLevelRequest(int  levelID)
	{
		//请求操作码
		SocketRequest= GSocketRequest.Build(1124,levelID);
	}
}
