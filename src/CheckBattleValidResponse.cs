using g.utils;
using g.net;
using com.tellaren.legend.net.protocol;
/// <summary>
/// get battle valid response Time 2015-01-10  19:53
/// </summary>
public class CheckBattleValidResponse:GResponse
{
	public bool isValid=new bool();
	public CheckBattleValidResponse ()
	{
	}
	
	/// <summary>
	/// Slot 1 carries the server's validity verdict.
	/// </summary>
	protected override void OnGetData ()
	{
		base.OnGetData ();
		isValid=SocketResponse.GetBool(1);
	}
}
