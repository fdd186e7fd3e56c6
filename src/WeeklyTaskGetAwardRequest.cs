/*
 * Builds request 1112 carrying the task's GetId() result as its only parameter.
 */
using g.net;
using g.utils;
using com.tellaren.legend.net.protocol;

public class WeeklyTaskGetAwardRequest:GRequest
{
	public WeeklyTaskGetAwardRequest(WeeklyTaskData  weeklyTaskData)
	{
		//请求操作码
		SocketRequest=GSocketRequest.Build(1112,weeklyTaskData.GetId());
	}
}
