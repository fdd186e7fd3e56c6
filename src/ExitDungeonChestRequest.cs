/*
 * Wraps the level id in PUploadParams1.templateId and builds a code-1067 request from it.
 */
using com.tellaren.legend.net.protocol;


// 离开商人页面 1067
public class ExitDungeonChestRequest : GRequest {

	public ExitDungeonChestRequest (int levelID)
	{
		PUploadParams1 param = new PUploadParams1();
		param.templateId = levelID;
		SocketRequest = g.net.GSocketRequest.Build(1067, param);
	}

}
