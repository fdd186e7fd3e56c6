using g.utils;
using g.net;
using com.tellaren.legend.net.protocol;

/// <summary>
/// Buy Tournament Battle Times response
/// </summary>
public class BuyTournamentBattleTimesResponse:GResponse
{
	public PPlayer Player;
	public BuyTournamentBattleTimesResponse()
	{
	}
	
	/// <summary>
	/// Stores the player without replacing the local data.
	/// </summary>
	protected override void OnGetData ()
	{
		base.OnGetData ();
		Player=SocketResponse.Get(1) as PPlayer;
	}
}
