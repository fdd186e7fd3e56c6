/*
 * Wraps the level id in PUploadParams1.templateId and builds a code-1055 request from it.
 */
using com.tellaren.legend.net.protocol;

// 打开副本奇遇中礼盒 1055
public class OpenDungeonChestRequest : GRequest 
{
	public OpenDungeonChestRequest(int levelID)
	{
		PUploadParams1 param = new PUploadParams1();
		param.templateId = levelID;
		SocketRequest = g.net.GSocketRequest.Build(1055, param);
	}
}
