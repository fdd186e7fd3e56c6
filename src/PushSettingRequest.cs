/*
 * Builds request 1116 with the setting value as its only parameter.
 */
using g.net;
using g.utils;
using g;
using com.tellaren.legend.net.protocol;

public class PushSettingRequest:GRequest
{
	public PushSettingRequest(int setting)
	{
		//请求操作码
		SocketRequest= GSocketRequest.Build(1116,setting);
	}
}
