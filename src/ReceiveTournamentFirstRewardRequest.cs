/*
 * Builds request 1130 carrying the table id as its only parameter.
 */
using g.net;
using g.utils;
using g;
using com.tellaren.legend.net.protocol;

public class ReceiveTournamentFirstRewardRequest:GRequest
{
	public ReceiveTournamentFirstRewardRequest(int tableID)
	{
		//请求操作码
		SocketRequest= GSocketRequest.Build(1130,tableID);
	}
}
