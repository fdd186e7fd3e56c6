/*
 * Reads the PPlayer, PDownloadParams and battle id string from parameters 1, 2 and 3, after
 * logging a fixed string at error level.
 */
using UnityEngine;
using g;
using g.net;
public class StartDungeonBattleActivityResponse : GResponse
{
    public com.tellaren.legend.net.protocol.PPlayer Player;
    public com.tellaren.legend.net.protocol.PDownloadParams downloadParams;
    public string BattleID;

    public StartDungeonBattleActivityResponse()
        : base()
    {

    }

    protected override void OnGetData()
    {
        Debug.LogError("123231232323223122222222222222222222222222222222222");
        base.OnGetData();
        // A null parameter 1 is logged, but the remaining reads still run.
        if (this.SocketResponse.Get(1) == null)
        {
            Debug.LogError("null");
        }


        this.Player = this.SocketResponse.Get(1) as com.tellaren.legend.net.protocol.PPlayer;
        this.downloadParams = this.SocketResponse.Get(2) as com.tellaren.legend.net.protocol.PDownloadParams;
        BattleID = this.SocketResponse.GetString(3);
    }
}
