/*
 * Merges the PPlayer at parameter 1 into the player GameData already holds.
 */
using UnityEngine;
using g.net;
public class GetLevelRewardResponse : GResponse
{
    public com.tellaren.legend.net.protocol.PPlayer Player;

    public GetLevelRewardResponse()
        : base()
    {

    }

    protected override void OnGetData()
    {
        base.OnGetData();
        if (this.SocketResponse.Get(1) == null) { Debug.LogError("null"); }

        this.Player = this.SocketResponse.Get(1) as com.tellaren.legend.net.protocol.PPlayer;
        // Unlike PlayerReplace2, this calls Replace2 directly on GameData.Player, so that player
        // must already exist.
        GameData.GetInstance().Player.Replace2(this.Player);
    }
}
