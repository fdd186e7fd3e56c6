using g.utils;
using g.net;
using com.tellaren.legend.net.protocol;

/// <summary>
/// Buy Arena Battle Times response
/// </summary>
public class BuyArenaBattleTimesResponse:GResponse
{
	public PPlayer Player;
	public BuyArenaBattleTimesResponse()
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
