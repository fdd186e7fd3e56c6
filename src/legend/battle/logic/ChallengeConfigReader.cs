/*
 * Indexes challenge rows by battle_id on a shared instance so that a battle's row can be fetched
 * directly.
 */
using System.Collections.Generic;
using g.txt;
using static g.txt.TXTFactory;
using UnityEngine;

namespace legend.battle.logic
{
    // 挑战届battle表
    public class ChallengeConfigReader : GTXTStorage
    {
        protected Dictionary<int, TXTchallenge_config> tableDic = new Dictionary<int, TXTchallenge_config>();

        protected static ChallengeConfigReader instance = new ChallengeConfigReader();       // 静态变量instance
        public static ChallengeConfigReader GetInstance()
        {
            return instance;
        }

        public override void TxtComplete(List<GTXT> dataList)
        {
            foreach (GTXT txt in dataList)
            {
                TXTchallenge_config tmp = txt as TXTchallenge_config;
                // battle_id is widened to int, and two rows sharing it make Add throw.
                tableDic.Add((int)tmp.battle_id, tmp);
            }
        }

        /// <summary>
        /// An absent battle id throws KeyNotFoundException rather than returning null.
        /// </summary>
        public TXTchallenge_config GetTable(int id)
        {
            return tableDic[id];
        }
    }
}
