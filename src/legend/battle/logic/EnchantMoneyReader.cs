/*
 * Stores enchant cost bands indexed by their lower bound and totals the cost of raising an enchant
 * value one step at a time.
 */
namespace legend.battle.logic
{
    using System.Collections.Generic;
    using g.txt;
    using TXTFactory = global::g.txt.TXTFactory;

    public class EnchantMoneyReader : GTXTStorage
    {
        protected Dictionary<int, TXTFactory.TXTenchantmoney> tableDic = new Dictionary<int, TXTFactory.TXTenchantmoney>();

        protected static EnchantMoneyReader instance = new EnchantMoneyReader();
        public static EnchantMoneyReader GetInstance()
        {
            return instance;
        }

        public override void TxtComplete(List<GTXT> dataList)
        {
            foreach (var o in dataList)
            {
                var tableElement = (TXTFactory.TXTenchantmoney)o;
                // Two bands with the same enchant_min make Add throw.
                tableDic.Add(tableElement.enchant_min, tableElement);
            }
        }

        /// <summary>
        /// For each value from startValue + 1 up to endValue, adds the money of the first band
        /// whose enchant_min to enchant_max range contains it. Values outside every band add
        /// nothing. Example: bands 1–5 cost 10 and 6–10 cost 20, so CalMoney(4, 7) sums 10 + 20 +
        /// 20 = 50. When endValue is not above startValue the loop never runs and the result is 0.
        /// </summary>
        public int CalMoney(int startValue, int endValue)
        {
            var result = 0;
            for (var i = startValue + 1; i <= endValue; i++)
            {
                foreach (var pair in tableDic)
                {
                    var table = pair.Value;
                    if (table.enchant_min <= i && i <= table.enchant_max)
                    {
                        result += table.money;
                        break;
                    }
                }
            }
            return result;
        }
    }
}
