/*
 * Merges the PPlayer at parameter 1 into GameData, then sets status 1 on every mail in
 * GameData.MailList, so a later MailDeleteResponse with id 0 and a positive count removes them
 * all.
 */
using UnityEngine;
using g.net;

public class QuickGetMailGiftResponse : GResponse
{
    public com.tellaren.legend.net.protocol.PPlayer Player;

    public QuickGetMailGiftResponse()
        : base()
    {

    }

    protected override void OnGetData()
    {
        base.OnGetData();
        Player = this.SocketResponse.Get(1) as com.tellaren.legend.net.protocol.PPlayer;
        GameData.GetInstance().PlayerReplace2(Player);
        foreach (com.tellaren.legend.net.protocol.PMail m in GameData.GetInstance().MailList)
        {
            m.status = 1;
        }
    }
}
