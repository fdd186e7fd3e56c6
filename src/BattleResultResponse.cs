/*
 * Parses a battle result: slot 1 is the player and slot 2 the download params, both wrapped
 * together in a new SweepInfo before the player goes to GameData through PlayerReplace2.
 */
using g.utils;
using g.net;
using com.tellaren.legend.net.protocol;

/// <summary>
/// Battle Result response Time 2014-11-01  16:42
/// </summary>
public class BattleResultResponse:GResponse
{
	public PPlayer Player;
	public PDownloadParams Params;
	public SweepInfo SweepInfo;
	public BattleResultResponse()
	{
	}
	
	protected override void OnGetData ()
	{
		base.OnGetData ();
		Player=SocketResponse.Get(1) as PPlayer;
		Params=SocketResponse.Get(2) as PDownloadParams;
		SweepInfo=new SweepInfo(Player,Params);
		GameData.GetInstance().PlayerReplace2(Player);
	}
}
