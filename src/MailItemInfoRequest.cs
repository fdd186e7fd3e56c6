/*
 * Builds request 1090 with the index and the id as two parameters, in that order.
 */
using g.net;
using g.utils;
using g;
using com.tellaren.legend.net.protocol;

public class MailItemInfoRequest:GRequest
{
	public MailItemInfoRequest(int index, int id)
	{        
		//Request operation code 
		SocketRequest = GSocketRequest.Build(1090, index, id);
	}
}
