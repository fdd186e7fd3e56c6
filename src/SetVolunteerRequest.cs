/*
 * Builds request 1115 with the given id as its only parameter.
 */
using g.net;
using g.utils;
using g;
using com.tellaren.legend.net.protocol;

public class SetVolunteerRequest:GRequest
{
	
	public SetVolunteerRequest (int id)
	{
		//请求操作码
		SocketRequest=GSocketRequest.Build(1115,id);
	}
}
