using UnityEngine;
using g.net;

public class SendMailResponse : GResponse
{
    public SendMailResponse()
        : base()
	{
		
	}
	
	/// <summary>
	/// The reply carries nothing that is read; only the base handling runs.
	/// </summary>
	protected override void OnGetData()
	{
        base.OnGetData();
	}
}
