/*
 * Merges the PPlayer from parameter 1 into the GameData player and then runs the item cache check.
 */
using UnityEngine;
using g.net;

public class EquipmentUpgradeResponse : GResponse
{
    public com.tellaren.legend.net.protocol.PPlayer Player;


    public EquipmentUpgradeResponse()
        : base()
    {

    }

    protected override void OnGetData()
    {
        base.OnGetData();
        this.Player = this.SocketResponse.Get(1) as com.tellaren.legend.net.protocol.PPlayer;
        // CheckItems is called only once this merge is done, the same order used by the other
        // handlers that pair these two calls.
        GameData.GetInstance().PlayerReplace2(this.Player);
        //roll装备时，会把缓存的道具清空，服务器会推送道具初始化，客户端处理时候需要将相应的缓存清空
        GameData.GetInstance().CheckItems();

    }
}
