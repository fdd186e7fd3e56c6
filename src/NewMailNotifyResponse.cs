/*
 * Clears GameData.isHasRecievedAllMails; no data is read from the reply.
 */
using UnityEngine;
using g.net;

public class NewMailNotifyResponse : GResponse
{
    public NewMailNotifyResponse()
        : base()
	{
		
	}
	
	protected override void OnGetData()
	{
        base.OnGetData();
        GameData.GetInstance().isHasRecievedAllMails = false;
    }
}
