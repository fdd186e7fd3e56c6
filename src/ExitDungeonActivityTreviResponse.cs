/*
 * Fills Player from parameter 1 of the reply without changing GameData.
 */
using UnityEngine;
using g.net;
public class ExitDungeonActivityTreviResponse : GResponse
{
    public com.tellaren.legend.net.protocol.PPlayer Player;

    public ExitDungeonActivityTreviResponse()
        : base()
    {

    }

    protected override void OnGetData()
    {
        base.OnGetData();
        // Null at parameter 1 produces an error log but does not stop the assignment below, which
        // then yields null.
        if (this.SocketResponse.Get(1) == null)
        {
            Debug.LogError("null");
        }
        this.Player = this.SocketResponse.Get(1) as com.tellaren.legend.net.protocol.PPlayer;
    }
}
