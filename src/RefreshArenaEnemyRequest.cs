/*
 * Wraps the refresh type in a PUploadParams1, leaving its other fields at their defaults, and
 * builds request 1041 from it.
 */
using g.net;
using g.utils;
using g;
using com.tellaren.legend.net.protocol;

public class RefreshArenaEnemyRequest:GRequest
{
	public RefreshArenaEnemyRequest(int type)
	{
		//请求操作参数
		PUploadParams1 pUploadParams1=new PUploadParams1();
		pUploadParams1.type=type;
		//请求操作码
		SocketRequest= GSocketRequest.Build(1041,pUploadParams1);
	}
}
