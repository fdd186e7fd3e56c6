/*
 * Wraps each tournament rank entry as a list view whose row is styled by tier through the
 * single-argument SetPlayer, with no place number.
 */
using System.Collections.Generic;
using Libra.Unity.UI;
using UnityEngine;
using Libra.Unity;
using legend;

using Protocol = com.tellaren.legend.net.protocol;

public class LegendTournamentRankFriendIcon : IconView
{
    ComTournamentRankIcon m_ComArenaEnemyIcon;
    private Protocol.PTournamentRank pTournamentRank;

    private LegendTournamentRankFriendIcon(Protocol.PTournamentRank tournamentRank)
    {
        pTournamentRank = tournamentRank;
    }

    public override void OnView()
    {
        // The ComTournamentRankIcon is searched for among comIcon's children, so it may sit below
        // the icon root.
        m_ComArenaEnemyIcon = this.comIcon.GetComponentInChildren<ComTournamentRankIcon>();
        m_ComArenaEnemyIcon.SetPlayer(pTournamentRank);
    }

    /// <summary>
    /// Makes one view per entry, in list order, each holding its entry as obj; an empty list gives
    /// an empty result.
    /// </summary>
    public static List<IconView> Create(List<Protocol.PTournamentRank> charalist)
    {
        List<IconView> ic = new List<IconView>();
        foreach (Protocol.PTournamentRank chara in charalist)
        {
            IconView icon = new LegendTournamentRankFriendIcon(chara);
            icon.obj = chara;
            ic.Add(icon);
        }
        return ic;
    }
}
