/*
 * Reads the player and, when more than two parameters arrived, gifts from parameter 2; then merges
 * the player and runs CheckItems.
 */
using com.tellaren.legend.net.protocol;

public class UseItemResponse : GResponse
{
	public PPlayer Player;
	public PGifts Gifts;

	protected override void OnGetData()
	{
		base.OnGetData();
		Player = (SocketResponse.Get(1) as PPlayer);
		if (SocketResponse.ParamsLength() > 2)
		{
			Gifts = (SocketResponse.Get(2) as PGifts);
		}
		GameData.GetInstance().PlayerReplace2(Player);
		GameData.GetInstance().CheckItems();
	}
}
