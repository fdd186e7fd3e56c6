/*
 * Merges the returned PPlayer into GameData and then asks GameData to check items, in that order.
 */
using UnityEngine;
using g.net;
public class ForgeResponse : GResponse
{
	public com.tellaren.legend.net.protocol.PPlayer Player;
	

	public ForgeResponse() : base()
	{
		
	}
	
	protected override void OnGetData()
	{
        base.OnGetData();
        this.Player = this.SocketResponse.Get(1) as com.tellaren.legend.net.protocol.PPlayer;
        // The merge must come before CheckItems, as in the other handlers that make the same pair
        // of calls.
        GameData.GetInstance().PlayerReplace2(this.Player);
        //forge后，会把缓存的道具清空，服务器会推送道具初始化，客户端处理时候需要将相应的缓存清空
	    GameData.GetInstance().CheckItems();
        
	}
}
