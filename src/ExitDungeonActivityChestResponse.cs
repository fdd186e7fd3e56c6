/*
 * Reads the PPlayer at parameter 1 into Player without changing GameData.
 */
using UnityEngine;
using g.net;
/// <summary>
/// 宝箱免费
/// </summary>
public class ExitDungeonActivityChestResponse : GResponse
{
    public com.tellaren.legend.net.protocol.PPlayer Player;

    public ExitDungeonActivityChestResponse()
        : base()
    {

    }

    protected override void OnGetData()
    {
        base.OnGetData();
        // A null parameter 1 is only logged as an error; parsing goes on and Player ends up null.
        if (this.SocketResponse.Get(1) == null)
        {
            Debug.LogError("null");
        }
        this.Player = this.SocketResponse.Get(1) as com.tellaren.legend.net.protocol.PPlayer;
    }
}
