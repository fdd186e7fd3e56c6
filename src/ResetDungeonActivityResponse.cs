/*
 * Reads a PBattleFormation from parameter 1 and a PPlayer from parameter 2, storing both on the
 * response without updating GameData.
 */
using UnityEngine;
using g.net;
public class ResetDungeonActivityResponse : GResponse
{
    public com.tellaren.legend.net.protocol.PBattleFormation BattleFormation;
    public com.tellaren.legend.net.protocol.PPlayer Player;

    public ResetDungeonActivityResponse()
        : base()
    {

    }

    protected override void OnGetData()
    {
        base.OnGetData();
        // Only parameter 1 is checked for null; parameter 2 is cast without a check.
        if (this.SocketResponse.Get(1) == null)
        {
            Debug.LogError("null");
        }

        this.BattleFormation = this.SocketResponse.Get(1) as com.tellaren.legend.net.protocol.PBattleFormation;
        this.Player = this.SocketResponse.Get(2) as com.tellaren.legend.net.protocol.PPlayer;
    }
}
