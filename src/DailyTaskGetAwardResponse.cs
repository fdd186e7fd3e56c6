using g.utils;
using g.net;
using com.tellaren.legend.net.protocol;
/// <summary>
/// Daily task get award response Time 2014-10-31  10:29
/// </summary>
public class DailyTaskGetAwardResponse:GResponse
{
	public PPlayer Player;
	public DailyTaskGetAwardResponse ()
	{
	}
	
	/// <summary>
	/// Replaces the local player with slot 1.
	/// </summary>
	protected override void OnGetData ()
	{
		base.OnGetData ();
		Player=SocketResponse.Get(1) as PPlayer;
		GameData.GetInstance().PlayerReplace2(Player);
	}
}
