/*
 * Reads the player from parameter 1 without merging it into GameData.
 */
using com.tellaren.legend.net.protocol;

public class PropLockDailyLevelResponse : GResponse
{
	public PPlayer Player;

	protected override void OnGetData()
	{
		base.OnGetData();
		Player = (SocketResponse.Get(1) as PPlayer);
	}
}
