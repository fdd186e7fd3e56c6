/*
 * Renders one sweep round: a localized round title, gold and experience gains, and a row of reward
 * icons. It registers itself as the layout group's update handler so the group can hand back the
 * created icons and character ones are shrunk.
 */
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

using Libra;
using Libra.Unity.UI;

public class ComSweepItem : MonoBehaviour , ComIconLayoutGroup.IUpdateHandler
{
    [SerializeField]
    private Text m_TxtRound;

    [SerializeField]
    private Text m_TxtGold;

    [SerializeField]
    private Text m_TxtExp;

    [SerializeField]
    private ComIconLayoutGroup m_IconLayoutGroup;

    public void Refresh(int round, SweepInfo sweepInfo)
    {
        m_TxtRound.text = LocalizationManager.GetInstance().GetString("${UI_BAT_13}", round);
        m_TxtGold.text = "+" + sweepInfo.goldGet;
        m_TxtExp.text = "+" + sweepInfo.expGet;

        // Item icons are added before character icons; either source list may be null and is then
        // skipped.
        List<IconView> list = new List<IconView>();

        if (sweepInfo.itemsGet != null)
        {
            List<IconView> iconsItem = LegendItemIcon.Create(sweepInfo.itemsGet, false);
            foreach (var item in iconsItem)
            {
                list.Add(item);
            }
        }
        if (sweepInfo.charactersGet != null)
        {
            List<IconView> iconsChar = LegendCharIcon.Create(sweepInfo.charactersGet, false);
            foreach (var item in iconsChar)
            {
                list.Add(item);
            }
        }

        m_IconLayoutGroup.SetIconData(list);
        m_IconLayoutGroup.SetUpdateHandler(this);
        m_IconLayoutGroup.Build(true, false);
    }

    public void UpdateIconView(Dictionary<IconView, ComIcon> dic)
    {
        foreach (var item in dic)
        {
            var data = item.Key;
            var com = item.Value;

            if (data is LegendCharIcon)
            {
                // Multiplies the current scale, so each call on the same icon shrinks it another
                // 5%.
                com.transform.localScale *= 0.95f;
            }
        }
    }

    /// <summary>
    /// Part of the update-handler contract; nothing to prepare here.
    /// </summary>
    public void Init()
    {
    }
}
