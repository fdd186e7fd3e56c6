using g.utils;
using g.net;
using com.tellaren.legend.net.protocol;
/// <summary>
/// arena reward response Time 2014-11-12  18:39
/// </summary>
public class ArenaRewardResponse:GResponse
{
	public ArenaRewardResponse()
	{
	}
	
	/// <summary>
	/// No payload is read beyond what the base class handles.
	/// </summary>
	protected override void OnGetData ()
	{
		base.OnGetData ();
	}
}
