/*
 * Reads the player from slot 1 after a trevi goods purchase and stores it only in Player.
 */
using g.utils;
using g.net;
using com.tellaren.legend.net.protocol;

/// <summary>
/// buy dungeon trevi goods response Time 2014-11-13  18:17
/// </summary>
public class BuyDungeonTreviGoodsResponse:GResponse
{
	public PPlayer Player;
	public BuyDungeonTreviGoodsResponse ()
	{
	}
	
	protected override void OnGetData ()
	{
		base.OnGetData ();
		// An empty slot 1 is logged as an error, but parsing continues and Player becomes null.
		if(SocketResponse.Get(1)==null)
		{
			UnityEngine.Debug.LogError("null");
		}
		Player=SocketResponse.Get(1) as PPlayer;
	}
}
