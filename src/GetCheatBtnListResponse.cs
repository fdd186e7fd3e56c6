/*
 * Takes parameter 1 as a string array; any other value leaves cheatList null.
 */
using UnityEngine;
using g.net;
public class GetCheatBtnListResponse : GResponse
{
    public string[] cheatList;
    public GetCheatBtnListResponse()
        : base()
	{
		
	}
	
	protected override void OnGetData()
	{
        base.OnGetData();
        this.cheatList = SocketResponse.GetObject(1) as string[];
	}
}
