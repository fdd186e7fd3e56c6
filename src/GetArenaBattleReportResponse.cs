/*
 * Collects every parameter from index 1 to the end as PArenaBattleReport entries, logging the
 * parameter count and the resulting list size.
 */
using UnityEngine;
using System.Collections.Generic;
using g.net;
public class GetArenaBattleReportResponse : GResponse
{

    public List<com.tellaren.legend.net.protocol.PArenaBattleReport> battleReport =new List<com.tellaren.legend.net.protocol.PArenaBattleReport>();

    public  GetArenaBattleReportResponse()
	: base()
	{
		
	}
	
	protected override void OnGetData()
	{
        base.OnGetData();
        Debug.Log("ParamsLength:" + SocketResponse.ParamsLength());
        // With ParamsLength 4, indices 1 to 3 give three reports; an entry of another type is
        // added as null.
        for (int i = 1; i < SocketResponse.ParamsLength(); i++)
        {
            com.tellaren.legend.net.protocol.PArenaBattleReport pBattleReport = this.SocketResponse.Get(i) as com.tellaren.legend.net.protocol.PArenaBattleReport;
            battleReport.Add(pBattleReport);
        }
        Debug.Log("battleRep len:" + battleReport.Count);
	}
}
