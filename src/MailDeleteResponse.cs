/*
 * Reads a mail id at parameter 1 and a count at parameter 2; when the count is positive it removes
 * either every non-zero-status mail (id 0) or the single mail with that id from GameData.MailList.
 */
using UnityEngine;
using g.net;
using System.Collections.Generic;

public class MailDeleteResponse : GResponse
{
    public List<com.tellaren.legend.net.protocol.PMail> MailList;

    public MailDeleteResponse()
        : base()
    {

    }

    protected override void OnGetData()
    {
        base.OnGetData();
        int delete_mid = this.SocketResponse.GetInt(1);
        int deleteCount = this.SocketResponse.GetInt(2);
        // A count of 0 or less leaves the local list as it is.
        if (deleteCount > 0)
        {
            if (delete_mid == 0)
            {
                //清空，服务端会清空已扫描过并且没有物品的邮件
                List<com.tellaren.legend.net.protocol.PMail> delete_list = new List<com.tellaren.legend.net.protocol.PMail>();
                // Example: statuses 0, 1, 1 leave only the status 0 mail; the count itself only
                // gates this branch.
                foreach (com.tellaren.legend.net.protocol.PMail m in GameData.GetInstance().MailList)
                {
                    if (m.status != 0)
                    {
                        delete_list.Add(m);
                    }
                }

                foreach (com.tellaren.legend.net.protocol.PMail m in delete_list)
                {
                    GameData.GetInstance().MailList.Remove(m);
                }
            }
            else
            {
                // Removes the first mail with a matching id; an unknown id changes nothing.
                com.tellaren.legend.net.protocol.PMail mail_delete = null;
                foreach (com.tellaren.legend.net.protocol.PMail m in GameData.GetInstance().MailList)
                {
                    if (m.id == delete_mid)
                    {
                        mail_delete = m;
                        break;
                    }
                }

                if (mail_delete != null)
                {
                    GameData.GetInstance().MailList.Remove(mail_delete);
                }
            }
        }
    }
}
