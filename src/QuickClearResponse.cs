/*
 * Stores the player from parameter 1 in player; GameData is left unchanged.
 */
using com.tellaren.legend.net.protocol;

public class QuickClearResponse : GResponse
{
	public PPlayer player;

	protected override void OnGetData()
	{
		base.OnGetData();
		player = (SocketResponse.Get(1) as PPlayer);
	}
}
