using UnityEngine;
using g.net;

public class GetIAPGiftsInfoResponse : GResponse
{
    public com.tellaren.legend.net.protocol.PLimitPackage LimitPackage;

    public GetIAPGiftsInfoResponse()
        : base()
	{
		
	}
	
	/// <summary>
	/// Stores the package on the response and also caches it globally.
	/// </summary>
	protected override void OnGetData()
	{
        base.OnGetData();
        this.LimitPackage = this.SocketResponse.Get(1) as com.tellaren.legend.net.protocol.PLimitPackage;
        GameData.GetInstance().LimitPackage = this.LimitPackage;
	}
}
