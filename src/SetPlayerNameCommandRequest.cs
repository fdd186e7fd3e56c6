/*
 * Puts the new name into a PUploadParams1 and builds request 1002 with it as the only parameter.
 */
using g.net;
using g.utils;
using com.tellaren.legend.net.protocol;

public class SetPlayerNameCommandRequest:GRequest
{
	
	public SetPlayerNameCommandRequest (string name)
	{
		//请求操作参数
		PUploadParams1 pUploadParams1=new PUploadParams1();
		pUploadParams1.name=name;
		//请求操作码
		SocketRequest=GSocketRequest.Build(1002,pUploadParams1);
	}
}
