/*
 * Builds rank-list icon views: Create wraps each rank entry in one view carrying the entry and its
 * position, and OnView later finds the child rank component and hands it that same entry and
 * position.
 */
using System.Collections.Generic;
using com.tellaren.legend.net.protocol;
using Libra.Unity.UI;

public class LegendCollectionRankIcon : IconView
{
    private ComCollectionRankIcon m_ComArenaEnemyIcon;
    private PRank pRank;
    private int index = -1;

    private LegendCollectionRankIcon(PRank prank, int i)
    {
        pRank = prank;
        index = i;
    }

    public override void OnView()
    {
        m_ComArenaEnemyIcon = comIcon.GetComponentInChildren<ComCollectionRankIcon>();
        m_ComArenaEnemyIcon.SetPlayer(pRank, index);
    }

    public static List<IconView> Create(List<PRank> charalist)
    {
        List<IconView> iconViewList = new List<IconView>();
        int index = 0;
        foreach (PRank pRank in charalist)
        {
            // Incremented before use, so positions start at 1; the first entry gets 1, the third
            // gets 3.
            index++;
            IconView iconView = new LegendCollectionRankIcon(pRank, index);
            iconView.obj = pRank;
            iconViewList.Add(iconView);
        }
        return iconViewList;
    }
}
