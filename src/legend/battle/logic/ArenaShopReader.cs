/*
 * Indexes the same row type as ArenaMarketReader in its own dictionary and singleton, so rows
 * loaded into one reader are not visible through the other.
 */
using System.Collections.Generic;
using g.txt;
using static g.txt.TXTFactory;
using UnityEngine;

namespace legend.battle.logic
{
    /// <summary>
    /// 竞技场商店(pvp宝箱)
    /// </summary>
    public class ArenaShopReader : GTXTStorage
    {
        protected Dictionary<int, TXTarenamarket> tableDic = new Dictionary<int, TXTarenamarket>();

        protected static ArenaShopReader instance = new ArenaShopReader();
        public static ArenaShopReader GetInstance()
        {
            return instance;
        }

        /// <summary>
        /// The key mapping is the identity. Loading and lookup both go through it, so any change
        /// here must stay the same on both sides.
        /// </summary>
        protected int GetKey(int levelDailyID)
        {
            return levelDailyID;
        }

        public override void TxtComplete(List<GTXT> dataList)
        {
            foreach (GTXT txt in dataList)
            {
                TXTarenamarket tmp = txt as TXTarenamarket;
                tableDic.Add(GetKey(tmp.id), tmp);
            }
        }

        /// <summary>
        /// An id with no row throws KeyNotFoundException.
        /// </summary>
        public TXTarenamarket GetTable(int id)
        {
            return tableDic[GetKey(id)];
        }

        public int GetTableSize()
        {
            return tableDic.Count;
        }

        public Dictionary<int, TXTarenamarket> GetTableDic()
        {
            return tableDic;
        }
    }
}
