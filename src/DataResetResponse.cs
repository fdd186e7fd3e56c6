/*
 * OnGetData runs only the base GResponse parsing and reads no fields.
 */
using g.utils;
using g.net;
using com.tellaren.legend.net.protocol;


public class DataResetResponse:GResponse
{
	public DataResetResponse()
	{
	}
	
	protected override void OnGetData ()
	{
		base.OnGetData ();
	}
}
