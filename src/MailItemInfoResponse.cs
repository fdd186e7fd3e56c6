/*
 * Reads a single mail item from parameter 1 into pItem.
 */
using com.tellaren.legend.net.protocol;

public class MailItemInfoResponse : GResponse
{
	public PItem pItem;

	protected override void OnGetData()
	{
		base.OnGetData();
		pItem = (SocketResponse.Get(1) as PItem);
	}
}
