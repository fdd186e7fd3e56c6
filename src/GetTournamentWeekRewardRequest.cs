/*
 * Builds a request with operation code 1102 and no parameters, stored in SocketRequest.
 */
using g.net;
using g.utils;
using com.tellaren.legend.net.protocol;

/// <summary>
/// 获取夺宝周奖励请求
/// </summary>
public class GetTournamentWeekRewardRequest:GRequest
{
	public GetTournamentWeekRewardRequest()
	{
		//请求操作码
		SocketRequest=GSocketRequest.Build(1102);
	}
}
