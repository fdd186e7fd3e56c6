/*
 * Puts the level id into templateId of a PUploadParams1 and builds request 1035 with it as the
 * only parameter.
 */
using g.net;
using g.utils;
using g;
using com.tellaren.legend.net.protocol;

public class UnlockPropLevelRequest:GRequest
{
	public UnlockPropLevelRequest(int levelID)
	{
		//请求操作参数
		PUploadParams1 pUploadParams1=new PUploadParams1();
		pUploadParams1.templateId=levelID;
		//请求操作码
		SocketRequest= GSocketRequest.Build(1035,pUploadParams1);
	}
}
