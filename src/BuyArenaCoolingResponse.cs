/*
 * Reads the updated player from slot 1 after an arena cooling purchase and keeps it only in
 * Player, without passing it to GameData.
 */
using g.utils;
using g.net;
using com.tellaren.legend.net.protocol;

/// <summary>
/// Buy Arena Cooling response
/// </summary>
public class BuyArenaCoolingResponse:GResponse
{
	public PPlayer Player;
	public BuyArenaCoolingResponse()
	{
	}
	
	protected override void OnGetData ()
	{
		base.OnGetData ();
		Player=SocketResponse.Get(1) as PPlayer;
	}
}
