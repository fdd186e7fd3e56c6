/*
 * Indexes collection market rows by id on a shared instance and returns single rows or the whole
 * dictionary. It also reports a currency item id read from one fixed row.
 */
using System.Collections.Generic;
using g.txt;
using static g.txt.TXTFactory;
using UnityEngine;

namespace legend.battle.logic
{
    public class CollectionMarketReader : GTXTStorage
    {   
        protected Dictionary<int, TXTcollectionmarket> tableDic = new Dictionary<int, TXTcollectionmarket>();

        protected static CollectionMarketReader instance = new CollectionMarketReader();       // 静态变量instance
        public static CollectionMarketReader GetInstance()
        {
            return instance;
        }

        public override void TxtComplete(List<GTXT> dataList)
        {
            foreach (GTXT txt in dataList)
            {
                TXTcollectionmarket tmp = txt as TXTcollectionmarket;
                tableDic.Add(tmp.id, tmp);
            }
        }

        //按ID获取对应的纯数据信息
        public TXTcollectionmarket GetTable(int itemId)
        {
            if (tableDic.ContainsKey(itemId))
            {
                return tableDic[itemId];
            }
            return null;
        }

        //整个列表
        public Dictionary<int, TXTcollectionmarket> GetCollectionMarketList()
        {
            // Returns the live dictionary, so edits made through it change the table for all
            // callers.
            return tableDic;
        }

        // 因为都是一种货币，所以这种货币就写死了，后面不同市场使用其它类型的货币时根据市场不同，对应加几种货币型
        public int GetCollectionMarketCoinID()
        {
            // With rows loaded, need_item is read from the row keyed 1, so a table without id 1
            // throws KeyNotFoundException. An empty table returns 99003 instead.
            if (tableDic.Count != 0)
            {
                return tableDic[1].need_item;
            }
            else
            {
                return 99003;
            }
        }
 
    }
}
