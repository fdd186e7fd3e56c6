/*
 * Parses a daily sign-in: the player from slot 1 goes to GameData.PlayerReplace2 before the gift
 * in slot 2 is read as PGifts.
 */
using g.utils;
using g.net;
using com.tellaren.legend.net.protocol;
/// <summary>
/// Daily sign in response Time 2014-10-31  20:19
/// </summary>
public class DailySignInResponse:GResponse
{
	public PPlayer Player;
	public PGifts Gift;
	
	public DailySignInResponse ()
	{
	}
	
	protected override void OnGetData ()
	{
		base.OnGetData ();
		Player=SocketResponse.Get(1) as PPlayer;
		GameData.GetInstance().PlayerReplace2(Player);
		Gift=SocketResponse.Get(2) as PGifts;
	}
}
