/*
 * Builds request 1013, which carries no parameters.
 */
using g.net;

public class SortItemsRequest:GRequest
{
	public SortItemsRequest()
	{
		SocketRequest=GSocketRequest.Build(1013);
	}
}
