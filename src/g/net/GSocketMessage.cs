namespace g.net
{
	/// <summary>
	/// What the receive queue holds: a server reply (GSocketResponse) or a connection event
	/// (GSocketEvent).
	/// </summary>
	public abstract class GSocketMessage
	{
	}
}
