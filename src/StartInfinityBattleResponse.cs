/*
 * Reads the player, download parameters and battle id string from parameters 1 to 3, leaving
 * GameData unchanged.
 */
using com.tellaren.legend.net.protocol;

public class StartInfinityBattleResponse : GResponse
{
	public PPlayer PPlayer;
	public PDownloadParams PDownloadParams;
	public string BattleID;

	protected override void OnGetData()
	{
		base.OnGetData();
		PPlayer = (SocketResponse.Get(1) as PPlayer);
		PDownloadParams = (SocketResponse.Get(2) as PDownloadParams);
		BattleID = SocketResponse.GetString(3);
	}
}
