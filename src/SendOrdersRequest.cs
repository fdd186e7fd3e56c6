/*
 * Packs a list of POrdersList into one sbyte array in PUploadParams1.data and builds request 1017
 * with it as the only parameter.
 */
using System;
using System.Collections.Generic;
using System.Text;
using g.net;
using g.utils;

using com.tellaren.legend.net.protocol;

using com.battle.check;

public class SendOrdersRequest:GRequest
{
	public SendOrdersRequest(List<POrdersList> pOrderListGather)
	{
		
		UnityEngine.Debug.Log("回合指令列表的数量"+pOrderListGather.Count);
		PUploadParams1 pUploadParams1=new PUploadParams1();
		short totalss=(short)pOrderListGather.Count;
		List<sbyte> ssd=new List<sbyte>();
		// The count goes first as two bytes, high byte first: 300 lists give 1 then 44.
		ssd.Add((sbyte)(totalss>>8));
		ssd.Add((sbyte)totalss);
		for(int i=0;i<totalss;++i)
		{
			GByteBuf dbuf=new GByteBuf();
			// Each list is serialized with write into its own GByteBuf, and its bytes are appended
			// in list order after the count.
			pOrderListGather[i].write(dbuf);
			foreach(byte n in dbuf.GetBytes())
			{
				sbyte m=(sbyte)n;
				ssd.Add(m);
			}
		}
		pUploadParams1.data=new sbyte[ssd.Count];
		for(int i=0;i<ssd.Count;++i)
		{
			pUploadParams1.data[i]=(sbyte)ssd[i];
		}
		//请求操作码
		SocketRequest=GSocketRequest.Build(1017,pUploadParams1);
	}	
}
