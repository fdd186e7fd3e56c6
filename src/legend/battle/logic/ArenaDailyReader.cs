/*
 * Collects the arena daily-reward rows in load order into a list on a shared instance and hands
 * that list out whole, since there is no lookup by key.
 */
using System.Collections.Generic;
using g.txt;
using static g.txt.TXTFactory;
using UnityEngine;

namespace legend.battle.logic
{
    //竞技场每日奖励
    public class ArenaDailyReader : GTXTStorage
    {
        //pure data list
        protected List<TXTarena_daily_rewards> dList = new List<TXTarena_daily_rewards>();
        
        public ArenaDailyReader()
        {

        }

        protected static ArenaDailyReader instance = new ArenaDailyReader();
        public static ArenaDailyReader GetInstance()
        {
            return instance;
        }

        public override void TxtComplete(List<GTXT> dataList)
        {
            foreach (GTXT txt in dataList)
            {
                TXTarena_daily_rewards tmp = txt as TXTarena_daily_rewards;
                // Rows are appended as given, so duplicates are kept and a second load adds the
                // rows again.
                dList.Add(tmp);
            }
        }

        public List<TXTarena_daily_rewards> GetDataList()
        {
            return dList;
        }

    }
}
