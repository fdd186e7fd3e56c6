/*
 * Reads a bag status at parameter 1; only when it is 0 does it read the mail at parameter 2,
 * update the matching GameData mail in place, and, for type 3 mails, merge the PPlayer at
 * parameter 3.
 */
using UnityEngine;
using g.net;

public class MailAgreeResponse : GResponse
{
    public com.tellaren.legend.net.protocol.PMail Mail;
    public com.tellaren.legend.net.protocol.PPlayer Player;
    /// <summary>
    /// 领奖状态，0 没满，可以领取，1 道具背包满，2 英雄背包满。
    /// </summary>
    public sbyte BagStatus;
    public MailAgreeResponse()
        : base()
    {

    }

    public bool isCharacterBagFull
    {
        get
        {
            return BagStatus == 2;
        }
    }

    public bool isItemBagFull
    {
        get
        {
            return BagStatus == 1;
        }
    }


    protected override void OnGetData()
    {
        base.OnGetData();
        // With only one parameter nothing is read, so BagStatus stays at its default 0 while Mail
        // stays null.
        if (this.SocketResponse.ParamsLength() > 1)
        {
            BagStatus = SocketResponse.GetSbyte(1);
            Debug.Log("BagStatus " + BagStatus);
            if (BagStatus == 0)
            {
                Mail = this.SocketResponse.Get(2) as com.tellaren.legend.net.protocol.PMail;
                // Only the first mail with the same id is replaced; if none matches,
                // GameData.MailList is unchanged.
                foreach (com.tellaren.legend.net.protocol.PMail m in GameData.GetInstance().MailList)
                {
                    if (m.id == Mail.id)
                    {
                        m.Replace2(Mail);
                        break;
                    }
                }
                if (Mail.type == 3)
                {
                    Player = this.SocketResponse.Get(3) as com.tellaren.legend.net.protocol.PPlayer;
                    GameData.GetInstance().PlayerReplace2(Player);
                }
            }
        }
    }
}
