/*
 * Reads rank and itemNum from parameters 1 and 2, then builds ranklist with GetParamList for PRank
 * from parameter 3 onward.
 */
using UnityEngine;
using System.Collections.Generic;
using g.net;
public class GetCollectionTopRankResponse : GResponse
{
    public int rank;
    public int itemNum;
    public List<com.tellaren.legend.net.protocol.PRank> ranklist;
    
    public GetCollectionTopRankResponse()
        : base()
	{
		
	}
	
	protected override void OnGetData()
	{
        base.OnGetData();
        rank = SocketResponse.GetInt(1);
        itemNum =SocketResponse.GetInt(2);
        ranklist = SocketResponse.GetParamList<com.tellaren.legend.net.protocol.PRank>(3); 
	}
}
