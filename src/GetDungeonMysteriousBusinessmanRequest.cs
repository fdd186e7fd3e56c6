// 获取副本奇遇中神秘商人 1053
public class GetDungeonMysteriousBusinessmanRequest : GRequest {

	/// <summary>
	/// Builds code 1053 with no arguments; the SocketRequest setter then fills RequestID.
	/// </summary>
	public GetDungeonMysteriousBusinessmanRequest()
	{
		SocketRequest = g.net.GSocketRequest.Build(1053);
	}

}
