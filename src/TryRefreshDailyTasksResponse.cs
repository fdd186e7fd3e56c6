/*
 * Reads the player from parameter 1 and applies it with Player.Replace1 instead of PlayerReplace2.
 */
using com.tellaren.legend.net.protocol;

public class TryRefreshDailyTasksResponse : GResponse
{
	public PPlayer Player;

	protected override void OnGetData()
	{
		base.OnGetData();
		Player = (SocketResponse.Get(1) as PPlayer);
		GameData.GetInstance().Player.Replace1(Player);
	}
}
