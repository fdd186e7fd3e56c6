// 刷新副本奇遇商店 1050
public class RefreshDungeonMarketRequest : GRequest {

	/// <summary>
	/// Builds code 1050 with no arguments; the SocketRequest setter then fills RequestID.
	/// </summary>
	public RefreshDungeonMarketRequest ()
	{
		SocketRequest = g.net.GSocketRequest.Build(1050);
	}
}
