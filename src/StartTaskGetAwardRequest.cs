/*
 * Builds request 1099 carrying the task id as its only parameter.
 */
using g.net;
using g.utils;
using com.tellaren.legend.net.protocol;


public class StartTaskGetAwardRequest:GRequest
{
	public StartTaskGetAwardRequest (int taskId)
	{
		//请求操作码
		SocketRequest=GSocketRequest.Build(1099,taskId);
	}
}
