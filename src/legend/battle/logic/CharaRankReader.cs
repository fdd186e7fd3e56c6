/*
 * Indexes character rank rows by id on a shared instance, exposing both the live dictionary and a
 * lookup that returns null.
 */
using System.Collections.Generic;
using g.txt;
using static g.txt.TXTFactory;
using UnityEngine;

namespace legend.battle.logic
{
    public class CharaRankReader : GTXTStorage
    {
        protected Dictionary<int, TXTchara_rank> tableDic = new Dictionary<int, TXTchara_rank>();

        protected static CharaRankReader instance = new CharaRankReader();
        public static CharaRankReader GetInstance()
        {
            return instance;
        }

        /// <summary>
        /// Hands out the dictionary itself, so edits made through it change the table for all
        /// callers.
        /// </summary>
        public Dictionary<int, TXTchara_rank> TableDic
        {
            get { return tableDic; }
        }

        public override void TxtComplete(List<GTXT> dataList)
        {
            foreach (GTXT txt in dataList)
            {
                TXTchara_rank tmp = txt as TXTchara_rank;
                // id is widened to int for the key, and repeated ids make Add throw.
                tableDic.Add((int)tmp.id, tmp);
            }
        }
        
        public TXTchara_rank GetTable(int charID)
        {
            if (tableDic.ContainsKey(charID))
            {
                return tableDic[charID];
            }
            return null;
        }
    }
}
