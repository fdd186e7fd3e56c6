/*
 * Turns key level ids into list icons. Create makes one icon per id and keeps the id in two
 * places: the private field used by OnView, and obj as a boxed int, which ComSelectKey.OnTapIcon
 * casts back.
 */
using static g.txt.TXTFactory;
using Libra.Unity.UI;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class LegendKeyLevelIcon : IconView
{
    private int keyLevelId;

    private ComKeyLevelItem m_ComKeyLevelItem;

    private LegendKeyLevelIcon(int mailData)
    {
        this.keyLevelId = mailData;
    }

    public override void OnView()
    {
        m_ComKeyLevelItem = this.comIcon.GetComponentInChildren<ComKeyLevelItem>();
        m_ComKeyLevelItem.Refresh(keyLevelId);
    }

    public static List<IconView> Create(List<int> mailDataList)
    {
        // An empty id list gives an empty icon list, and duplicate ids give duplicate icons.
        List<IconView> iconViewList = new List<IconView>();
        foreach (int mailData in mailDataList)
        {
            global::Libra.Unity.UI.IconView iconView = new LegendKeyLevelIcon(mailData);
            iconView.obj = mailData;
            iconViewList.Add(iconView);
        }
        return iconViewList;
    }
}
