/*
 * Parses the reply to clearing a dungeon formation: slot 1 as PBattleFormation and slot 2 as
 * PPlayer, neither of them passed to GameData.
 */
using g.utils;
using g.net;
using com.tellaren.legend.net.protocol;

/// <summary>
/// Clear dungeon formation response
/// </summary>
public class ClearDungeonFormationResponse:GResponse
{
	public PBattleFormation BattleFormation;
	public PPlayer Player;
	public ClearDungeonFormationResponse()
	{
	}
	
	protected override void OnGetData ()
	{
		base.OnGetData ();
		BattleFormation=SocketResponse.Get(1) as PBattleFormation;
		Player=SocketResponse.Get(2) as PPlayer;
	}
}
