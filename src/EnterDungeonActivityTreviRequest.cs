/*
 * Wraps the level id in PUploadParams1.templateId and builds a code-1127 request from it.
 */
using com.tellaren.legend.net.protocol;

// 购买新奇遇 1127
public class EnterDungeonActivityTreviRequest : GRequest {

	public EnterDungeonActivityTreviRequest (int levelID)
	{
		PUploadParams1 param = new PUploadParams1();
		param.templateId = levelID;
		SocketRequest = g.net.GSocketRequest.Build(1127, param);
	}

}
