/*
 * Stores arena rows by id in one shared instance and returns the row for a given id.
 */
using System.Collections.Generic;
using g.txt;
using static g.txt.TXTFactory;
using UnityEngine;

namespace legend.battle.logic
{
    public class ArenaNPCReader : GTXTStorage
    {
        protected Dictionary<int, TXTarena> tableDic = new Dictionary<int, TXTarena>();

        protected static ArenaNPCReader instance = new ArenaNPCReader();
        public static ArenaNPCReader GetInstance()
        {
            return instance;
        }

        public override void TxtComplete(List<GTXT> dataList)
        {
            foreach (GTXT txt in dataList)
            {
                TXTarena tmp = txt as TXTarena;
                // A repeated id makes Add throw during loading.
                tableDic.Add(tmp.id, tmp);
            }
        }

        /// <summary>
        /// An id with no row throws KeyNotFoundException, so callers must pass only ids present in
        /// the table.
        /// </summary>
        public TXTarena GetTable(int id)
        {
            return tableDic[id];
        }
    }
}
