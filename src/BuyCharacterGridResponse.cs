/*
 * Reads the player from slot 1 after a character grid purchase and passes it to
 * GameData.PlayerReplace2.
 */
using g.utils;
using g.net;
using com.tellaren.legend.net.protocol;


/// <summary>
/// buy character grid response Time 2014-11-13  15:25
/// </summary>
public class BuyCharacterGridResponse:GResponse
{
    /// <summary>
    /// The initial instance is replaced in OnGetData, and becomes null if slot 1 is not a PPlayer.
    /// </summary>
    public PPlayer Player = new PPlayer();
	public BuyCharacterGridResponse()
	{
	}
	
	protected override void OnGetData ()
	{
		base.OnGetData ();
		Player=SocketResponse.Get(1) as PPlayer;
		GameData.GetInstance().PlayerReplace2(Player);
	}
}
