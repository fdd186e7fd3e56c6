/*
 * Holds a socket event; setting it also sets ResponseID to a fixed -99.
 */
using g.net;
using Libra.Unity;

public class SocketEventResponse : LResponse
{
	private GSocketEvent mSocketEvent;

	public GSocketEvent SocketEvent
	{
		get
		{
			return mSocketEvent;
		}
		set
		{
			mSocketEvent = value;
			ResponseID = -99;
		}
	}
}
