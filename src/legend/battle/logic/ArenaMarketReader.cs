/*
 * Indexes arena market rows by id on a shared instance and returns a single row, the row count, or
 * the whole dictionary.
 */
using System.Collections.Generic;
using g.txt;
using static g.txt.TXTFactory;
using UnityEngine;

namespace legend.battle.logic
{
    public class ArenaMarketReader : GTXTStorage
    {
        protected Dictionary<int, TXTarenamarket> tableDic = new Dictionary<int, TXTarenamarket>();

        protected static ArenaMarketReader instance = new ArenaMarketReader();
        public static ArenaMarketReader GetInstance()
        {
            return instance;
        }

        public override void TxtComplete(List<GTXT> dataList)
        {
            foreach (GTXT txt in dataList)
            {
                TXTarenamarket tmp = txt as TXTarenamarket;
                tableDic.Add((int)tmp.id, tmp);
            }
        }

        /// <summary>
        /// Uses the indexer directly, so an id with no row throws KeyNotFoundException instead of
        /// returning null.
        /// </summary>
        public TXTarenamarket GetTable(int ID)
        {
            return tableDic[ID];
        }

        public int GetTableSize()
        {
            return tableDic.Count;
        }

        /// <summary>
        /// Returns the live dictionary, not a copy, so entries added or removed through it change
        /// what every other caller sees.
        /// </summary>
        public Dictionary<int, TXTarenamarket> GetTableDic()
        {
            return tableDic;
        }
    }
}
