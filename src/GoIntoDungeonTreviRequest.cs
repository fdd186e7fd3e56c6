/*
 * Wraps the level id in PUploadParams1.templateId and builds a code-1066 request from it.
 */
using com.tellaren.legend.net.protocol;


// 进入宝箱页面 1066
public class GoIntoDungeonTreviRequest : GRequest {

	public GoIntoDungeonTreviRequest (int levelID)
	{
		PUploadParams1 param = new PUploadParams1();
		param.templateId = levelID;
		SocketRequest = g.net.GSocketRequest.Build(1066, param);
	}
}
