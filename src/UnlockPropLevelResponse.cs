/*
 * Reads the player from parameter 1, replacing the initial empty PPlayer; GameData is untouched.
 */
using com.tellaren.legend.net.protocol;

public class UnlockPropLevelResponse : GResponse
{
	public PPlayer Player = new PPlayer();

	protected override void OnGetData()
	{
		base.OnGetData();
		Player = (SocketResponse.Get(1) as PPlayer);
	}
}
