/*
 * Logs the character id and position, packs them into PUploadParams1 targetId and position, and
 * builds a code-1052 request.
 */
using com.tellaren.legend.net.protocol;



public class BuyDungeonTreviGoodsRequest : GRequest {

	public BuyDungeonTreviGoodsRequest(int charID, int position)
	{
		UnityEngine.Debug.Log ("buy dungeon treiv , charID:"+charID+",position:"+position);
		PUploadParams1 param = new PUploadParams1();
		param.targetId = charID;
		param.position = position;
		SocketRequest = g.net.GSocketRequest.Build(1052, param);
    }
}
