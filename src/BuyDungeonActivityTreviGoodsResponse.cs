/*
 * Reads the player from slot 1 after this goods purchase and keeps it only in Player, without
 * passing it to GameData.
 */
using g.utils;
using g.net;
using com.tellaren.legend.net.protocol;

/// <summary>
/// buy dungeonactivitytrevigoods response Time 2014-11-13  18:12
/// </summary>
public class BuyDungeonActivityTreviGoodsResponse:GResponse
{
	public PPlayer Player;
	public BuyDungeonActivityTreviGoodsResponse ()
	{
	}
	
	protected override void OnGetData ()
	{
		base.OnGetData ();
		// An empty slot is logged as an error, but parsing continues and Player becomes null.
		if(SocketResponse.Get(1)==null)
		{
			UnityEngine.Debug.LogError("null");
		}
		Player=SocketResponse.Get(1) as PPlayer;
	}
}
