/*
 * Sets Player from parameter 1 cast to PPlayer.
 */
using UnityEngine;
using g.net;
public class ExitDungeonTreviResponse : GResponse
{
    public com.tellaren.legend.net.protocol.PPlayer Player;

    public ExitDungeonTreviResponse()
        : base()
    {

    }

    protected override void OnGetData()
    {
        base.OnGetData();
        // Logging is the only reaction to a null slot; execution continues to the assignment.
        if (this.SocketResponse.Get(1) == null)
        {
            Debug.LogError("null");
        }
        this.Player = this.SocketResponse.Get(1) as com.tellaren.legend.net.protocol.PPlayer;
    }
}
