/*
 * Wraps each tournament rank entry as a list view styled by place, the place being its 1-based
 * position in the list passed to Create.
 */
using System.Collections.Generic;
using Libra.Unity.UI;
using UnityEngine;
using Libra.Unity;
using legend;

using Protocol = com.tellaren.legend.net.protocol;

public class LegendTournamentRankIcon : IconView
{
    private int index = -1;
    ComTournamentRankIcon m_ComArenaEnemyIcon;
    private Protocol.PTournamentRank pTournamentRank;

    private LegendTournamentRankIcon(Protocol.PTournamentRank tournamentRank,int i)
    {
        pTournamentRank = tournamentRank;
        index = i;
    }

    public override void OnView()
    {
        m_ComArenaEnemyIcon = this.comIcon.GetComponentInChildren<ComTournamentRankIcon>();
        m_ComArenaEnemyIcon.SetPlayer(pTournamentRank,index);
    }

    public static List<IconView> Create(List<Protocol.PTournamentRank> charalist)
    {
        // Incremented before each view is built, so the first entry gets place 1, the second place
        // 2, and so on; SetPlayer then gives the first three entries the first-, second- and
        // third-place art.
        int index = 0;
        List<IconView> ic = new List<IconView>();
        foreach (Protocol.PTournamentRank chara in charalist)
        {
            index++;
            IconView icon = new LegendTournamentRankIcon(chara,index);
            icon.obj = chara;
            ic.Add(icon);
        }
        return ic;
    }

}
