/*
 * Reads the player from slot 1 on entering the activity dungeon and keeps it only in Player,
 * without passing it to GameData.
 */
using g.utils;
using g.net;
using com.tellaren.legend.net.protocol;
/// <summary>
/// enter dungeon activity trevi resposne Time 2014-11-12  12:05
/// </summary>
public class EnterDungeonActivityTreviResponse:GResponse
{
	public PPlayer Player;
	public EnterDungeonActivityTreviResponse ()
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
