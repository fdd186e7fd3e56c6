/*
 * Wraps the level id in PUploadParams1.templateId and builds a code-1125 request from it.
 */
using com.tellaren.legend.net.protocol;


// 离开商人页面 1125
public class ExitDungeonActivityChestRequest : GRequest {

	public ExitDungeonActivityChestRequest (int levelID)
	{
		PUploadParams1 param = new PUploadParams1();
		param.templateId = levelID;
		SocketRequest = g.net.GSocketRequest.Build(1125, param);
	}

}
