using UnityEngine;
using Libra.Unity;
using g.net;
public class GetGoldFingerTimesResponse : GResponse {
    public int Times;
    public GetGoldFingerTimesResponse()
        : base()
	{
		
	}
	
	/// <summary>
	/// Slot 1 is read as an integer count.
	/// </summary>
	protected override void OnGetData()
	{
        base.OnGetData();
        Times = this.SocketResponse.GetInt(1);
	}
}
