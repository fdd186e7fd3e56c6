/*
 * Reads the player and a result string from parameters 1 and 2.
 */
using com.tellaren.legend.net.protocol;

public class SendCheatResponse : GResponse
{
	public PPlayer player;
	public string str;

	protected override void OnGetData()
	{
		base.OnGetData();
		player = (SocketResponse.Get(1) as PPlayer);
		str = SocketResponse.GetString(2);
	}
}
