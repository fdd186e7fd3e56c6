/*
 * Reads the player from parameter 1 and merges it into GameData through PlayerReplace2.
 */
using com.tellaren.legend.net.protocol;

public class WeeklyTaskGetAwardResponse : GResponse
{
	public PPlayer Player;

	protected override void OnGetData()
	{
		base.OnGetData();
		Player = (SocketResponse.Get(1) as PPlayer);
		GameData.GetInstance().PlayerReplace2(Player);
	}
}
