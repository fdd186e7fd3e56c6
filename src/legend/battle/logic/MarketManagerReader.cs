/*
 * Loads TXTmarketmanager rows into a singleton dictionary keyed by id. Rows are read one at a time
 * through GetTable or all together through GetMarketList.
 */
using System.Collections.Generic;
using g.txt;
using g;

namespace legend.battle.logic
{
    /// <summary>
    /// 管理员信息读取类
    /// </summary>
    public class MarketManagerReader : GTXTStorage 
    {
        protected Dictionary<int, TXTFactory.TXTmarketmanager> tableDic = new Dictionary<int, TXTFactory.TXTmarketmanager>();

        protected static MarketManagerReader instance = new MarketManagerReader();
        public static MarketManagerReader GetInstance()
        {
            return instance;
        }
        public override void TxtComplete(List<GTXT> dataList)
        {
            foreach (GTXT data in dataList)
            {
                TXTFactory.TXTmarketmanager table = (TXTFactory.TXTmarketmanager)data;
                // A repeated id makes Add throw.
                tableDic.Add(table.id, table);
            }
        }

        /// <summary>
        /// Returns null when mmid was never loaded.
        /// </summary>
        public TXTFactory.TXTmarketmanager GetTable(int mmid)
        {
            if (tableDic.ContainsKey(mmid))
            {
                return tableDic[mmid];
            }
            return null;
        }

        /// <summary>
        /// Returns the live dictionary rather than a copy, so callers share state with GetTable.
        /// </summary>
        public Dictionary<int, TXTFactory.TXTmarketmanager> GetMarketList()
        {
            return tableDic;
        }
    }
}
