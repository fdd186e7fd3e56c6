/*
 * Stores weekly task rows keyed by id in one shared instance, filled by TxtComplete and read by id
 * or by enumerating all rows.
 */
namespace legend.battle.logic
{
    using g.txt;
    using System.Collections.Generic;

    public class WeeklyTaskReader : GTXTStorage
    {
        protected Dictionary<int, TXTFactory.TXTweekly_task> tableDic = new Dictionary<int, TXTFactory.TXTweekly_task>();

        protected static WeeklyTaskReader instance = new WeeklyTaskReader();

        public static WeeklyTaskReader GetInstance()
        {
            return instance;
        }

        public override void TxtComplete(List<GTXT> dataList)
        {
            foreach (GTXT gTxt in dataList)
            {
                TXTFactory.TXTweekly_task txttips = gTxt as TXTFactory.TXTweekly_task;
                tableDic.Add(txttips.id, txttips);
            }
        }

        /// <summary>
        /// An unknown id gives null rather than an exception.
        /// </summary>
        public TXTFactory.TXTweekly_task GetTable(int did)
        {
            if (tableDic.ContainsKey(did))
            {
                return tableDic[did];
            }
            return null;
        }

        /// <summary>
        /// Hands out the dictionary's own enumerator, so adding rows while it is in use invalidates
        /// it and its next MoveNext throws.
        /// </summary>
        public Dictionary<int, TXTFactory.TXTweekly_task>.Enumerator GetEnumerator()
        {
            return tableDic.GetEnumerator();
        }
    }//end class    
}
