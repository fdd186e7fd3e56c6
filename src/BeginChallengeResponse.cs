/*
 * Parses the start of a challenge: the player from slot 1 goes to GameData, and randseed from the
 * slot 2 params becomes BattleOriginalInfo's RandomSeed.
 */
using g.utils;
using g.net;
using com.tellaren.legend.net.protocol;
/// <summary>
/// Begin challenge response
/// </summary>
public class BeginChallengeResponse:GResponse
{
	public PPlayer Player;
	public PDownloadParams pDownLoadParams;
	public BeginChallengeResponse()
	{
	}
	
	protected override void OnGetData ()
	{
		base.OnGetData ();
		Player=SocketResponse.Get(1) as PPlayer;
		pDownLoadParams=SocketResponse.Get(2) as PDownloadParams;
		GameData.GetInstance().PlayerReplace2(Player);
		// Slot 2 must hold a PDownloadParams, or pDownLoadParams is null and this read throws.
		BattleOriginalInfo.GetInstance().RandomSeed=pDownLoadParams.randseed;
	}
}
