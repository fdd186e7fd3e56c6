/*
 * Wraps the level id in PUploadParams1.templateId and builds a code-1068 request from it.
 */
using com.tellaren.legend.net.protocol;


// 离开商人页面 1068
public class ExitDungeonTreviRequest : GRequest {

	public ExitDungeonTreviRequest (int levelID)
	{
		PUploadParams1 param = new PUploadParams1();
		param.templateId = levelID;
		SocketRequest = g.net.GSocketRequest.Build(1068, param);
	}
}
