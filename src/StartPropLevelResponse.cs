/*
 * Reads the player, download parameters and battle id string from parameters 1 to 3 for a prop
 * level.
 */
using com.tellaren.legend.net.protocol;

public class StartPropLevelResponse : GResponse
{
	public PPlayer Player;
	public PDownloadParams PDP;
	public string BattleID;

	protected override void OnGetData()
	{
		base.OnGetData();
		Player = (SocketResponse.Get(1) as PPlayer);
		PDP = (SocketResponse.Get(2) as PDownloadParams);
		BattleID = SocketResponse.GetString(3);
	}
}
