// 获取副本奇遇商店 1049
public class GetDungeonMarketRequest : GRequest {

	/// <summary>
	/// Builds code 1049 with no arguments; the SocketRequest setter then fills RequestID.
	/// </summary>
	public GetDungeonMarketRequest ()
	{
		SocketRequest = g.net.GSocketRequest.Build(1049);
	}
}
