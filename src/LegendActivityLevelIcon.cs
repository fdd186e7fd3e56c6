/*
 * Turns activity level ids into list icons. Create builds one icon per id and also stores the id
 * as a boxed int in obj for tap handling. OnView finds the ComActivityLevelItem under the icon and
 * refreshes it with that id.
 */
using static g.txt.TXTFactory;
using Libra.Unity.UI;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class LegendActivityLevelIcon : IconView
{
    private int activityLevelId;

    private ComActivityLevelItem m_ComKeyLevelItem;

    /// <summary>
    /// Private, so icons are made only through Create.
    /// </summary>
    private LegendActivityLevelIcon(int mailData)
    {
        this.activityLevelId = mailData;
    }

    public override void OnView()
    {
        m_ComKeyLevelItem = this.comIcon.GetComponentInChildren<ComActivityLevelItem>();
        m_ComKeyLevelItem.Refresh(activityLevelId);
    }

    public static List<IconView> Create(List<int> mailDataList)
    {
        List<IconView> iconViewList = new List<IconView>();
        foreach (int mailData in mailDataList)
        {
            global::Libra.Unity.UI.IconView iconView = new LegendActivityLevelIcon(mailData);
            iconView.obj = mailData;
            iconViewList.Add(iconView);
        }
        return iconViewList;
    }
}
