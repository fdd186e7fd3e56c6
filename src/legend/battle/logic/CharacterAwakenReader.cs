/*
 * Indexes character awakening rows by awaken_level on a shared instance, so lookups take a level
 * rather than a row id.
 */
using System.Collections.Generic;
using g.txt;
using static g.txt.TXTFactory;
using UnityEngine;

namespace legend.battle.logic
{
    public class CharacterAwakenReader : GTXTStorage
    {
        protected Dictionary<int, TXTcharacter_awaken> tableDic = new Dictionary<int, TXTcharacter_awaken>();

        protected static CharacterAwakenReader instance = new CharacterAwakenReader();
        public static CharacterAwakenReader GetInstance()
        {
            return instance;
        }

        public Dictionary<int, TXTcharacter_awaken> TableDic
        {
            get { return tableDic; }
        }

        public override void TxtComplete(List<GTXT> dataList)
        {
            foreach (GTXT txt in dataList)
            {
                TXTcharacter_awaken tmp = txt as TXTcharacter_awaken;
                // Each level must appear once, because a repeated awaken_level makes Add throw.
                tableDic.Add((int)tmp.awaken_level, tmp);
            }
        }

        /// <summary>
        /// Returns the row count, which equals the highest level only when levels run from 1
        /// without gaps. Rows for levels 1, 2, 3 give 3, but rows for 1, 2, 5 also give 3.
        /// </summary>
        public int GetMaxLevel()
        {
            return tableDic.Count;
        }

        public TXTcharacter_awaken GetTable(int lv)
        {
            if (tableDic.ContainsKey(lv))
            {
                return tableDic[lv];
            }
            return null;
        }
    }
}
