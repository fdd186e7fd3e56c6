/*
 * Indexes collection rows by id on a shared instance, exposing the live dictionary and a lookup
 * that returns null for unknown ids.
 */
using System.Collections.Generic;
using g.txt;
using static g.txt.TXTFactory;
using UnityEngine;

namespace legend.battle.logic
{
    public class CollectionAllReader : GTXTStorage
    {
        protected Dictionary<int, TXTcollectionall> tableDic = new Dictionary<int, TXTcollectionall>();

        protected static CollectionAllReader instance = new CollectionAllReader();
        public static CollectionAllReader GetInstance()
        {
            return instance;
        }

        /// <summary>
        /// Edits made through this property change the table for every caller.
        /// </summary>
        public Dictionary<int, TXTcollectionall> TableDic
        {
            get { return tableDic; }
        }

        public override void TxtComplete(List<GTXT> dataList)
        {
            foreach (GTXT txt in dataList)
            {
                TXTcollectionall tmp = txt as TXTcollectionall;
                // Repeated ids make Add throw.
                tableDic.Add(tmp.id, tmp);
            }
        }

        /// <summary>
        /// charID is matched against the row id used as the key.
        /// </summary>
        public TXTcollectionall GetTable(int charID)
        {
            if (tableDic.ContainsKey(charID))
            {
                return tableDic[charID];
            }
            return null;
        }
    }
}
