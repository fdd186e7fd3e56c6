/*
 * Keeps the arena rank-reward rows as a plain list in load order on a shared instance, and returns
 * the list whole to callers that scan it themselves.
 */
using System.Collections.Generic;
using g.txt;
using static g.txt.TXTFactory;
using UnityEngine;

namespace legend.battle.logic
{
    public class ArenaRankRewardsReader : GTXTStorage
    {
        //pure data list
        protected List<TXTarena_rank_rewards> dList = new List<TXTarena_rank_rewards>();
        
        public ArenaRankRewardsReader()
        {

        }

        /// <summary>
        /// The constructor is public, so other instances can be made, but each holds its own empty
        /// list and only this one is reachable through GetInstance.
        /// </summary>
        protected static ArenaRankRewardsReader instance = new ArenaRankRewardsReader();
        public static ArenaRankRewardsReader GetInstance()
        {
            return instance;
        }

        public override void TxtComplete(List<GTXT> dataList)
        {
            foreach (GTXT txt in dataList)
            {
                TXTarena_rank_rewards tmp = txt as TXTarena_rank_rewards;
                dList.Add(tmp);
            }
        }

        public List<TXTarena_rank_rewards> GetDataList()
        {
            return dList;
        }

    }
}
