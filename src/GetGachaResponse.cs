/*
 * Reads a flag at parameter 1; only when it is false are md5 and json read from parameters 2 and
 * 3, otherwise both stay null.
 */
using UnityEngine;
using g.net;
public class GetGachaResponse : GResponse
{
    public bool useNative;
    public string md5;
    public string json;

    public GetGachaResponse()
        : base()
	{
		
	}
	
	protected override void OnGetData()
	{
        base.OnGetData();
        this.useNative = SocketResponse.GetBool(1);
        if (!this.useNative)
        {
            md5 = SocketResponse.GetString(2);
            json = SocketResponse.GetString(3);
        }
	}
}
