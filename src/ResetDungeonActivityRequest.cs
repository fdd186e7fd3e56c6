// 重制副本奇遇
public class ResetDungeonActivityRequest : GRequest {

	/// <summary>
	/// Builds code 1129 with no arguments; the SocketRequest setter then fills RequestID.
	/// </summary>
	public ResetDungeonActivityRequest()
	{
		SocketRequest = g.net.GSocketRequest.Build(1129);
	}
}
