/*
 * Logs the character id and position, packs them into PUploadParams1 as targetId and position, and
 * builds a code-1128 request from that single parameter.
 */
using com.tellaren.legend.net.protocol;



public class BuyDungeonActivityTreviGoodsRequest : GRequest {

	public BuyDungeonActivityTreviGoodsRequest(int charID, int position)
	{
		UnityEngine.Debug.Log ("buy dungeon treiv , charID:"+charID+",position:"+position);
		PUploadParams1 param = new PUploadParams1();
		param.targetId = charID;
		param.position = position;
		SocketRequest = g.net.GSocketRequest.Build(1128, param);
    }
}
