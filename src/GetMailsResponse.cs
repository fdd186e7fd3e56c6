/*
 * Takes the mails from the PDownloadParams at parameter 1, keeps that list in MailList and appends
 * each one, in order, to GameData.MailList.
 */
using UnityEngine;
using System.Collections.Generic;
using g.net;

public class GetMailsResponse : GResponse
{
    public List<com.tellaren.legend.net.protocol.PMail> MailList;

	public GetMailsResponse() : base()
	{
		
	}
	
	protected override void OnGetData()
	{
        base.OnGetData();
        com.tellaren.legend.net.protocol.PDownloadParams dp = this.SocketResponse.Get(1) as com.tellaren.legend.net.protocol.PDownloadParams;
        MailList = dp.mails;
        foreach (com.tellaren.legend.net.protocol.PMail m in MailList)
        {
            GameData.GetInstance().MailList.Add(m);
        }
    }
}
