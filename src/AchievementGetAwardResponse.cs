/*
 * Reads the updated player from response slot 1 after an achievement award is claimed and passes
 * it to GameData through PlayerReplace2.
 */
using g.utils;
using g.net;
using com.tellaren.legend.net.protocol;

/// <summary>
/// achievement get award response Time 2014-10-29  11:00
/// </summary>
public class AchievementGetAwardResponse:GResponse
{
	
	public PPlayer Player;
	public AchievementGetAwardResponse ()
	{
	}
	
	protected override void OnGetData ()
	{
		base.OnGetData ();
		Player=SocketResponse.Get(1) as PPlayer;
		GameData.GetInstance().PlayerReplace2(Player);
	}
}
