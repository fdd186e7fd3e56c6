/*
 * Builds request 1071, which carries no parameters.
 */
using g.net;
using g.utils;
using com.tellaren.legend.net.protocol;


public class SevenDayGetAwardRequest:GRequest
{
	public SevenDayGetAwardRequest ()
	{
		// Request Operation Code 
		SocketRequest=GSocketRequest.Build(1071);
	}
}
