/*
 * Parses a dungeon market purchase: slot 1 is a flag kept in isObsolete and slot 2 the updated
 * PPlayer, stored only in Player.
 */
using g.utils;
using g.net;
using com.tellaren.legend.net.protocol;

/// <summary>
/// buy dungeonmarketgoodsresponse Time 2014-11-13  18:12
/// </summary>
public class BuyDungeonMarketGoodsResponse:GResponse
{
	public bool isObsolete;
	public PPlayer Player;
	public BuyDungeonMarketGoodsResponse ()
	{
	}
	
	protected override void OnGetData ()
	{
		base.OnGetData ();
		// The null check looks at slot 2, the player slot; it only logs, and parsing continues
		// regardless.
		if(SocketResponse.Get(2)==null)
		{
			UnityEngine.Debug.LogError("null");
		}
		isObsolete=SocketResponse.GetBool(1);
		Player=SocketResponse.Get(2) as PPlayer;
	}
}
