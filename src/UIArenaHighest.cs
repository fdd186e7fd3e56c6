/*
 * Fills a popup showing the player's previous and new best arena rank and the gems paid for that
 * climb, priced from the arena rank reward table.
 */
using UnityEngine;
using Libra.Unity.UI;
using Libra;
using System.Collections.Generic;
using UnityEngine.UI;

public class UIArenaHighest : BaseUGUI {

    public UnityEngine.UI.Text historyBestText;
    public UnityEngine.UI.Text nowRankText;
    public UnityEngine.UI.Button yesBtn;
    public ComIcon gemIcon;
    public UnityEngine.Events.UnityAction onEsc
    {
        set
        {
            yesBtn.onClick.AddListener(value);
        }
    }
    
    void Start () {
	
	}

    void Update () {
	
	}
    public void SetInfo()
    {
        historyBestText.text = BattleOriginalInfo.GetInstance().HistoryBest + string.Empty;
        nowRankText.text = GameData.GetInstance().Player.playerFight.bestRanking + string.Empty;
        //查表得到数值  显示在UI 上
        int gems = getBestRankGemAward(BattleOriginalInfo.GetInstance().HistoryBest, GameData.GetInstance().Player.playerFight.bestRanking);

        gemIcon.SetupIcon(LegendItemIcon.Create(new GemData(gems)));
        gemIcon.AddSubView("Num", new  LegendSubNumIcon(gems));
    }

    private int getBestRankGemAward(int obest, int best)
    {
        // Walks reward bands from the last entry back and takes the first band whose rank_min the
        // old best still reaches. This needs the table ordered by ascending rank_min, so that
        // index i-1 is the next better band.
        List<g.txt.TXTFactory.TXTarena_rank_rewards> rewardsList = legend.battle.logic.ArenaRankRewardsReader.GetInstance().GetDataList();
        //计算前几名奖励
        float gems = 0;
        for (int i = rewardsList.Count - 1; i >= 0; i--)
        {
            g.txt.TXTFactory.TXTarena_rank_rewards rewards = rewardsList[i];
            if (obest >= rewards.rank_min) 
            {
                int todayobest = Mathf.Max(rewards.rank_min, best);
                int num = obest - todayobest;
                // min_reward_count is a float, so a gain below one step pays its fraction. Example:
                // 25 ranks at 10 per step and 3 gems gives 2.5*3 = 7.5.
                gems += num / rewards.min_reward_count * rewards.gem;
                obest -= num;

                // Ranks gained past this band's top are paid at the next better band's rate,
                // capped at that band's size. Example: old best 120, new best 95, and a band from
                // 101 paying 3 gems per 10 ranks give 19 ranks, worth 5.7. The remaining 6 ranks
                // at 4 per 5 add 4.8, for a total of 10.5.
                int beforeNum = todayobest - best;
                if (beforeNum > 0) 
                {
                    g.txt.TXTFactory.TXTarena_rank_rewards beforerewards = rewardsList[i - 1];
                    beforeNum = Mathf.Min(beforeNum, (beforerewards.rank_max - beforerewards.rank_min + 1));
                    gems += beforeNum / beforerewards.min_reward_count * beforerewards.gem;
                    obest -= beforeNum;
                }
                if (obest == best) {
                    break;
                }
            }
        }

        // Any positive total below one still pays one gem; otherwise the fraction is dropped, so
        // 10.5 pays 10.
        if (gems > 0) {
            if ((int)gems < 1) {
                return 1;
            } else {
                return (int)gems;
            }           
        }
        return 0;
    }

}
