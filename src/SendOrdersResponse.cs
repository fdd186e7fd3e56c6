/*
 * Adds nothing to the base GResponse handling; it reads no parameters.
 */
using com.tellaren.legend.net.protocol;

public class SendOrdersResponse : GResponse
{
	protected override void OnGetData()
	{
		base.OnGetData();
	}
}
