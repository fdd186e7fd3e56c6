/*
 * Wraps the level id in PUploadParams1.templateId and builds a code-1056 request with that as its
 * only parameter.
 */
using com.tellaren.legend.net.protocol;


// 购买副本奇遇中的宝箱 1056
public class BuyDungeonChestRequest : GRequest {
	
	public BuyDungeonChestRequest (int levelID)
	{
		PUploadParams1 param = new PUploadParams1();
		param.templateId = levelID;
		SocketRequest = g.net.GSocketRequest.Build(1056, param);
	}
}
