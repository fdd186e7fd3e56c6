/*
 * Indexes collection market rows by id in a singleton separate from CollectionMarketReader, so
 * each reader holds only the rows loaded into it.
 */
using System.Collections.Generic;
using g.txt;
using static g.txt.TXTFactory;
using UnityEngine;

namespace legend.battle.logic
{
    /// <summary>
    /// 里武魔界商店
    /// </summary>
    public class CollectionShopReader : GTXTStorage
    {   
        protected Dictionary<int, TXTcollectionmarket> tableDic = new Dictionary<int, TXTcollectionmarket>();

        protected static CollectionShopReader instance = new CollectionShopReader();       // 静态变量instance
        public static CollectionShopReader GetInstance()
        {
            return instance;
        }

        /// <summary>
        /// The key mapping is the identity and is used by both load and lookup, so keep the two in
        /// step if it changes.
        /// </summary>
        protected int GetKey(int levelDailyID)
        {
            return levelDailyID;
        }

        public override void TxtComplete(List<GTXT> dataList)
        {
            foreach (GTXT txt in dataList)
            {
                TXTcollectionmarket tmp = txt as TXTcollectionmarket;
                tableDic.Add(GetKey(tmp.id), tmp);
            }
        }

        /// <summary>
        /// An absent id throws KeyNotFoundException, unlike CollectionMarketReader.GetTable, which
        /// returns null.
        /// </summary>
        public TXTcollectionmarket GetTable(int id)
        {
            return tableDic[GetKey(id)];
        }

        public int GetTableSize()
        {
            return tableDic.Count;
        }

        /// <summary>
        /// Returns the live dictionary rather than a copy.
        /// </summary>
        public Dictionary<int, TXTcollectionmarket> GetTableDic()
        {
            return tableDic;
        }
    }
}
