/// <summary>
/// Reads the tournament result flag and a random seed from parameters 1 and 2.
/// </summary>
public class TournamentResultResponse : GResponse
{
	public bool Result;
	public int RandomSeed;

	protected override void OnGetData()
	{
		base.OnGetData();
		Result = SocketResponse.GetBool(1);
		RandomSeed = SocketResponse.GetInt(2);
	}
}
