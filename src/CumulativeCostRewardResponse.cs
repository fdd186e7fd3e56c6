/*
 * Reads the player from slot 1 after a cumulative cost reward is claimed and passes it to
 * GameData.PlayerReplace2.
 */
using g.utils;
using g.net;
using com.tellaren.legend.net.protocol;
/// <summary>
/// cumulative cost reward response Time 2014-11-07  11:49
/// </summary>
public class CumulativeCostRewardResponse:GResponse
{
	public PPlayer Player;
	public CumulativeCostRewardResponse ()
	{
	}
	
	protected override void OnGetData ()
	{
		base.OnGetData ();
		Player=SocketResponse.Get(1) as PPlayer;
		GameData.GetInstance().PlayerReplace2(Player);
	}
}
