/*
 * Reads the saved battle formation and the player from parameters 1 and 2, without updating
 * GameData.
 */
using com.tellaren.legend.net.protocol;

public class SaveFormationResponse : GResponse
{
	public PBattleFormation BattleFormation;
	public PPlayer player;

	protected override void OnGetData()
	{
		base.OnGetData();
		BattleFormation = (SocketResponse.Get(1) as PBattleFormation);
		player = (SocketResponse.Get(2) as PPlayer);
	}
}
