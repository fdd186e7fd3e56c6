/*
 * Takes the PPlayer at parameter 1 and merges it into GameData with PlayerReplace2, keeping a
 * reference in Player.
 */
using UnityEngine;
using g.net;
public class GetDailySignInInfoResponse : GResponse
{
    public com.tellaren.legend.net.protocol.PPlayer Player;

    public GetDailySignInInfoResponse()
        : base()
	{
		
	}
	
	protected override void OnGetData()
	{
        base.OnGetData();
        Player = this.SocketResponse.Get(1) as com.tellaren.legend.net.protocol.PPlayer;
        GameData.GetInstance().PlayerReplace2(this.Player);
	}
}
