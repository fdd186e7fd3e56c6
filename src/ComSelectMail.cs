/*
 * Turns two taps into one onSelectMail callback that carries the mail's MailData: a tap on a mail
 * icon and a tap on that mail card's deadline button.
 */
using Libra.Unity.UI;
using System.Collections.Generic;
using UnityEngine;

public class ComSelectMail : ComSelect
{
    public delegate void MailAction(MailData mailData);

    /// <summary>
    /// Starts as an empty delegate, so it can be invoked before anyone subscribes.
    /// </summary>
    public ComSelectMail.MailAction onSelectMail = delegate(MailData a)
    {
    };

    protected override void OnInit()
    {
    }

    protected override void OnIconRefresh(Dictionary<IconView, ComIcon> dic)
    {
        using (Dictionary<IconView, ComIcon>.Enumerator enumerator = dic.GetEnumerator())
        {
            while (enumerator.MoveNext())
            {
                KeyValuePair<IconView, ComIcon> current = enumerator.Current;
                // The variables are declared inside the loop, so each closure captures its own
                // mail and not the last one iterated.
                ComMail comMail;
                // Assumes each icon's obj is a MailData and each view a ComMail, as
                // LegendMailIcon.Create sets them up.
                MailData mailData = (MailData)current.Key.obj;
                comMail = (ComMail)current.Value;
                comMail.onTapBtnDeadLine = delegate
                {
                    this.onSelectMail(mailData);
                };
            }
        }
    }

    protected override void OnTapIcon(IconView iconView)
    {
        this.onSelectMail((MailData)iconView.obj);
    }
}
