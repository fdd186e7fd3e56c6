/*
 * Wraps the level id in PUploadParams1.templateId and builds a code-1126 request from it.
 */
using com.tellaren.legend.net.protocol;

// 离开奇遇页面 1126
public class ExitDungeonActivityTreviRequest : GRequest {

	public ExitDungeonActivityTreviRequest (int levelID)
	{
		PUploadParams1 param = new PUploadParams1();
		param.templateId = levelID;
		SocketRequest = g.net.GSocketRequest.Build(1126, param);
	}

}
