/*
 * Builds ranklist with the socket response's GetParamList for PRank, starting at parameter 1.
 */
using UnityEngine;
using System.Collections.Generic;
using g.net;
public class GetCollectionSelfRankResponse : GResponse
{
    public List<com.tellaren.legend.net.protocol.PRank> ranklist;
    
    public GetCollectionSelfRankResponse()
        : base()
	{
		
	}
	
	protected override void OnGetData()
	{
        base.OnGetData();
        ranklist = SocketResponse.GetParamList<com.tellaren.legend.net.protocol.PRank>(1); 
	}
}
