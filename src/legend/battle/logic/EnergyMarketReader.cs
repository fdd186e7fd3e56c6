/*
 * Keeps energy market rows in one shared instance, indexed by id. It offers a lookup that returns
 * null when nothing matches, the whole dictionary, and a check of whether any row carries a
 * discount or time limit.
 */
namespace legend.battle.logic
{
    using System.Collections.Generic;
    using g.txt;
    using TXTFactory = global::g.txt.TXTFactory;

    public class EnergyMarketReader : GTXTStorage
    {

        protected Dictionary<int, TXTFactory.TXTenergymarket> tableDic = new Dictionary<int, TXTFactory.TXTenergymarket>();

        protected static EnergyMarketReader instance = new EnergyMarketReader();
        public static EnergyMarketReader GetInstance()
        {
            return instance;
        }

        public override void TxtComplete(List<GTXT> dataList)
        {
            foreach (var o in dataList)
            {
                var tableEnergyMarket = (TXTFactory.TXTenergymarket)o;
                // A duplicate id makes Add throw.
                tableDic.Add(tableEnergyMarket.id, tableEnergyMarket);
            }
        }

        public TXTFactory.TXTenergymarket GetTable(int emid)
        {
            // A missing id yields null instead of an exception.
            if (tableDic.ContainsKey(emid))
            {
                return tableDic[emid];
            }
            return null;
        }

        public Dictionary<int, TXTFactory.TXTenergymarket> GetEnergyMarketList()
        {
            // Returns the live dictionary, not a copy.
            return tableDic;
        }

        //是否有限时活动
        public bool HasDiscount()
        {
            // True as soon as any row has a non-empty limit_start or a nonzero
            // daily_first_discount_price. An empty table gives false.
            var flags = false;
            foreach (var each in tableDic.Values)
            {
                if ((each.limit_start != string.Empty && each.limit_start != null) || each.daily_first_discount_price != 0)
                {
                    flags = true;
                    break;
                }
            }
            return flags;
        }
    }
}
