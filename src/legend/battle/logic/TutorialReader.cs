/*
 * Stores tutorial rows keyed by id in one shared instance, filled by TxtComplete and found by id,
 * by order value, or counted.
 */
using System.Collections.Generic;

namespace legend.battle.logic
{
    using g.txt;

    public class TutorialReader : GTXTStorage
    {
        protected Dictionary<int, TXTFactory.TXTtutorial> tableDic = new Dictionary<int, TXTFactory.TXTtutorial>();

        protected static TutorialReader instance = new TutorialReader();

        public static TutorialReader GetInstance()
        {
            return instance;
        }

        public override void TxtComplete(List<GTXT> dataList)
        {
            foreach (GTXT gTxt in dataList)
            {
                TXTFactory.TXTtutorial txttips = gTxt as TXTFactory.TXTtutorial;
                // A repeated id makes Add throw and leaves later rows unloaded.
                tableDic.Add(txttips.id, txttips);
            }
        }

		public TXTFactory.TXTtutorial GetTable(int id)
		{
			if( tableDic.ContainsKey( id ) )
			{
				return tableDic[id];
			}
			return null;
        }

        /// <summary>
        /// Linear scan returning the first row, in enumeration order, whose order equals the
        /// argument, or null when none does.
        /// </summary>
        public TXTFactory.TXTtutorial GetTableByOrder(int order)
        {
            foreach( KeyValuePair<int, TXTFactory.TXTtutorial> i in tableDic)
            {
                if( i.Value.order == order )
                {
                    return i.Value;
                }
            }

            return null;
        }

        /// <summary>
        /// Counts loaded rows, not distinct order values.
        /// </summary>
        public int GetTutorialCount()
        {
            return tableDic.Count;
        }
    }//end class
}
