/*
 * Merges the PPlayer sent at parameter 1 into GameData through PlayerReplace2 and keeps it in
 * Player.
 */
using UnityEngine;
using g.net;
public class GetCollectionPersonalRewardResponse : GResponse
{
    public com.tellaren.legend.net.protocol.PPlayer Player;
	
	public GetCollectionPersonalRewardResponse() : base()
	{
		
	}
	
	protected override void OnGetData()
	{
        base.OnGetData();
        this.Player = this.SocketResponse.Get(1) as com.tellaren.legend.net.protocol.PPlayer;
        GameData.GetInstance().PlayerReplace2(this.Player);
	}
}
