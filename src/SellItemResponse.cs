/*
 * Merges the returned player into GameData, then calls CheckItems so item checks run on the merged
 * data.
 */
using com.tellaren.legend.net.protocol;

public class SellItemResponse : GResponse
{
	public PPlayer Player;

	protected override void OnGetData()
	{
		base.OnGetData();
		Player = (SocketResponse.Get(1) as PPlayer);
		GameData.GetInstance().PlayerReplace2(Player);
		GameData.GetInstance().CheckItems();
	}
}
