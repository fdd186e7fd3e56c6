/*
 * Builds icon views for the mails still unread and, when an icon is shown, fills its child mail
 * card.
 */
using System.Collections.Generic;
using Libra.Unity.UI;

public class LegendMailIcon : IconView
{
    private MailData m_MailData;
    private ComMail m_ComMail;

    private LegendMailIcon(MailData mailData)
    {
        this.m_MailData = mailData;
    }

    public override void OnView()
    {
        // Looks the card up on every view, then refreshes it from the mail this icon was built
        // with.
        this.m_ComMail = this.comIcon.GetComponentInChildren<ComMail>();
        this.m_ComMail.Refresh(this.m_MailData);
    }

    public static List<Libra.Unity.UI.IconView> Create(List<MailData> mailDataList)
    {
        List<Libra.Unity.UI.IconView> list = new List<Libra.Unity.UI.IconView>();
        using (List<MailData>.Enumerator enumerator = mailDataList.GetEnumerator())
        {
            while (enumerator.MoveNext())
            {
                MailData current = enumerator.Current;
                // Read mails are skipped, so an empty or fully read input gives an empty list.
                if (!current.isRead)
                {
                    Libra.Unity.UI.IconView iconView = new LegendMailIcon(current);
                    // obj is what ComSelectMail casts back to MailData when the icon or its
                    // deadline button is tapped.
                    iconView.obj = current;
                    list.Add(iconView);
                }
            }
        }
        return list;
    }
}
