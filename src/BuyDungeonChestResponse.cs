/*
 * Reads the player from slot 1 after a dungeon chest purchase and stores it only in Player.
 */
using g.utils;
using g.net;
using com.tellaren.legend.net.protocol;
/// <summary>
/// buy dungeon chest response Time 2014-11-13  15:30
/// </summary>
public class BuyDungeonChestResponse:GResponse
{
	public PPlayer Player;
	public BuyDungeonChestResponse()
	{
	}
	
	protected override void OnGetData ()
	{
		base.OnGetData ();
		// An empty slot 1 is only logged; parsing still runs and Player ends up null.
		if(SocketResponse.Get(1)==null)
		{
			UnityEngine.Debug.LogError("null");
		}
		Player=SocketResponse.Get(1) as PPlayer;
	}
}
