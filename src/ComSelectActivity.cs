/*
 * Selection list for activity levels. Each icon's obj holds a level id as a boxed int, which
 * OnTapIcon unboxes and hands to onSelectMail.
 */
using static g.txt.TXTFactory;
using Libra.Unity;
using Libra.Unity.UI;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class ComSelectActivity : ComSelect
{
    public delegate void ActivityLevelAction(int levelID);

    private static ActivityLevelAction onClickActivityLevel;

    /// <summary>
    /// Starts as an empty delegate, so a tap with no added handler does nothing instead of
    /// throwing.
    /// </summary>
    public ActivityLevelAction onSelectMail = delegate(int levelID)
    {
    };

    protected override void OnInit()
    {
    }

    protected override void OnIconRefresh(Dictionary<IconView, ComIcon> dic)
    {
        foreach (KeyValuePair<IconView, ComIcon> kv in dic)
        {
            int mailID = (int)kv.Key.obj;
            ComActivityLevelItem lError = (ComActivityLevelItem)kv.Value;
        }
    }

    protected override void OnTapIcon(IconView iconView)
    {
        this.onSelectMail((int)iconView.obj);
    }
}
