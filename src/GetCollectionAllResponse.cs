/*
 * Reads two int arrays from parameters 1 and 2 and an int from parameter 3; a non-array value
 * leaves that array field null.
 */
using UnityEngine;
using g.net;
public class GetCollectionAllResponse : GResponse
{
    public int[] idList;
    public int[] numList;
    public int rank;
    public GetCollectionAllResponse()
        : base()
	{
		
	}
	
	protected override void OnGetData()
	{
        base.OnGetData();

        this.idList = SocketResponse.GetObject(1) as int[];
        this.numList = SocketResponse.GetObject(2) as int[];
        this.rank = SocketResponse.GetInt(3);
	}
}
