/*
 * Reads the player from slot 1 after an item grid purchase and passes it to
 * GameData.PlayerReplace2.
 */
using g.utils;
using g.net;
using com.tellaren.legend.net.protocol;

/// <summary>
/// buy item grid response Time 2014-11-13  17:53
/// </summary>
public class BuyItemGridResponse:GResponse
{
    /// <summary>
    /// The initial instance is replaced in OnGetData, and becomes null if slot 1 is not a PPlayer.
    /// </summary>
    public PPlayer Player = new PPlayer();
	public BuyItemGridResponse()
	{
	}
	
	protected override void OnGetData ()
	{
		base.OnGetData ();
		Player=SocketResponse.Get(1) as PPlayer;
		GameData.GetInstance().PlayerReplace2(Player);
	}
}
