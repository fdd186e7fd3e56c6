/*
 * Reads the player from slot 1 and passes it to GameData.PlayerReplace2, and only after that calls
 * GameData.CheckItems, so the check runs on the handed-over player.
 */
using g.utils;
using g.net;
using com.tellaren.legend.net.protocol;

/// <summary>
/// Character update response
/// </summary>
public class CharacterUpdateResponse:GResponse
{
	public PPlayer Player;
	public CharacterUpdateResponse()
	{
	}
	
	protected override void OnGetData ()
	{
		base.OnGetData ();
		Player=SocketResponse.Get(1) as PPlayer;
		GameData.GetInstance().PlayerReplace2(Player);
        GameData.GetInstance().CheckItems();
	}
}
