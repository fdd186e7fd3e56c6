/*
 * Selection list for key levels. LegendKeyLevelIcon.Create stores each level id in an icon's obj,
 * and OnTapIcon casts it back to int for onSelectMail.
 */
using static g.txt.TXTFactory;
using Libra.Unity;
using Libra.Unity.UI;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class ComSelectKey : ComSelect
{
    public delegate void KeyLevelAction(int levelID);

    private static KeyLevelAction onClickKeyLevel;

    /// <summary>
    /// The empty default lets OnTapIcon call it before any handler is attached.
    /// </summary>
    public KeyLevelAction onSelectMail = delegate (int levelID)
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
            ComKeyLevelItem lError = (ComKeyLevelItem)kv.Value;
        }
    }

    protected override void OnTapIcon(IconView iconView)
    {
        this.onSelectMail((int)iconView.obj);
    }
}
