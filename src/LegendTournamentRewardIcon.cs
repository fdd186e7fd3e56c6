/*
 * Builds one reward list view per tournament table row and forwards reward-button clicks from each
 * row's ComArenaReward to ReceiveBtnClickEvent, passing the clicked table id.
 */
using System.Collections.Generic;
using Libra.Unity.UI;
using UnityEngine;
using Libra.Unity;
using legend;

public class LegendTournamentRewardIcon : IconView
{
    public delegate void onReceiveBtn(int tableId);
    public onReceiveBtn ReceiveBtnClickEvent;
    ComArenaReward m_ComArenaReward;
    private int highestRewardId = -1;
    private int rewardType = 1;
    private g.txt.TXTFactory.TXTtournament pTournamentTable;

    private LegendTournamentRewardIcon(g.txt.TXTFactory.TXTtournament table,int _highestRewardId, int type)
    {
        pTournamentTable = table;
        highestRewardId = _highestRewardId;
        rewardType = type;
    }
    public override void OnView()
    {
        // Unlike the rank icons, ComArenaReward is taken from comIcon itself rather than from its
        // children.
        m_ComArenaReward = this.comIcon.GetComponent<ComArenaReward>();
        m_ComArenaReward.RefreshData(pTournamentTable,highestRewardId , rewardType);
        // The handler reads ReceiveBtnClickEvent at click time and calls it directly, so it must
        // be assigned before any click, though it may be set after OnView.
        m_ComArenaReward.OnReceiveBtn = (int tableId) => 
        {
            this.ReceiveBtnClickEvent(tableId);
        };
    }
    /// <summary>
    /// Every view from one call shares the same highest reward id and reward type.
    /// </summary>
    public static List<IconView> Create(List<g.txt.TXTFactory.TXTtournament> charalist,int _highestRewardId , int _rewardType)
    {
        List<IconView> ic = new List<IconView>();
        foreach (g.txt.TXTFactory.TXTtournament chara in charalist)
        {
            IconView icon = new LegendTournamentRewardIcon(chara,_highestRewardId,_rewardType);
            icon.obj = chara;
            ic.Add(icon);
        }
        return ic;
    }
}
