/*
 * Reads the rolling message text from parameter 1 as a string.
 */
using com.tellaren.legend.net.protocol;

public class RollingMessageResponse : GResponse
{
	public string messageString;

	protected override void OnGetData()
	{
		base.OnGetData();
		messageString = SocketResponse.GetString(1);
	}
}
