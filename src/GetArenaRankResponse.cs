/*
 * Reads the PArena at parameter 1 into Arena; a null slot is logged as an error and Arena is then
 * null.
 */
using UnityEngine;
using g.net;
public class GetArenaRankResponse : GResponse
{
    public com.tellaren.legend.net.protocol.PArena Arena;
    public GetArenaRankResponse()
        : base()
	{
		
	}

    protected override void OnGetData()
    {
        base.OnGetData();
        if (this.SocketResponse.Get(1) == null) { Debug.LogError("null"); }

        this.Arena = this.SocketResponse.Get(1) as com.tellaren.legend.net.protocol.PArena;
    }
}
