/*
 * Reads the player from slot 1 after an in-app purchase and hands it to GameData.PlayerReplace2.
 */
using g.utils;
using g.net;
using com.tellaren.legend.net.protocol;


public class BuyIAPResponse:GResponse
{
	public PPlayer Player;
	public BuyIAPResponse()
	{
	}
	
	protected override void OnGetData ()
	{
		base.OnGetData ();
		Player=SocketResponse.Get(1) as PPlayer;
		GameData.GetInstance().PlayerReplace2(Player);
	}
}
