/*
 * Reads the player from slot 1 after buying an infinity key and keeps it only in Player, without
 * passing it to GameData.
 */
using g.utils;
using g.net;
using com.tellaren.legend.net.protocol;

/// <summary>
/// Buy Infinity Key response
/// </summary>
public class BuyInfinityKeyResponse:GResponse
{
	public PPlayer Player;
	public BuyInfinityKeyResponse()
	{
	}
	
	protected override void OnGetData ()
	{
		base.OnGetData ();
		Player=SocketResponse.Get(1) as PPlayer;
	}
}
