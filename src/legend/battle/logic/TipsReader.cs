/*
 * Keeps tip rows keyed by id in one shared instance, filled by TxtComplete and read by position or
 * count.
 */
using System.Collections.Generic;

namespace legend.battle.logic
{
    using g.txt;

    public class TipsReader : GTXTStorage
    {
        protected Dictionary<int, TXTFactory.TXTtips> tableDic = new Dictionary<int, TXTFactory.TXTtips>();

        protected static TipsReader instance = new TipsReader();

        public static TipsReader GetInstance()
        {
            return instance;
        }

        public override void TxtComplete(List<GTXT> dataList)
        {
            foreach (GTXT gTxt in dataList)
            {
                TXTFactory.TXTtips txttips = gTxt as TXTFactory.TXTtips;
                // Add throws on a repeated id; a non-tips row casts to null and fails here.
                tableDic.Add(txttips.id, txttips);
            }
        }

        /// <summary>
        /// Counts through entries in enumeration order, so index 2 returns the third; negative or
        /// too-large indexes return null.
        /// </summary>
        public TXTFactory.TXTtips GetTable(int index)
        {
            int tIndex = 0;
            foreach (KeyValuePair<int, TXTFactory.TXTtips> item in tableDic)
            {
                if (tIndex == index)
                {
                    return item.Value;
                }
                tIndex++;
            }

            return null;
        }

        public int GetSize()
        {
            return this.tableDic.Count;
        }
    }//end class    
}
