/*
 * Loads TXT7days rows into a singleton dictionary keyed by their sbyte id and exposes them only by
 * enumeration.
 */
using System.Collections.Generic;
using g.txt;
using g;

namespace legend.battle.logic
{
	public class SevenDaysReader : GTXTStorage 
	{
		protected Dictionary<sbyte, TXTFactory.TXT7days> tableDic = new Dictionary<sbyte, TXTFactory.TXT7days>();

		protected static SevenDaysReader instance = new SevenDaysReader();
		public static SevenDaysReader GetInstance()
		{
			return instance;
		}
		public override void TxtComplete(List<GTXT> dataList)
		{
			foreach (GTXT data in dataList)
			{
				TXTFactory.TXT7days table = (TXTFactory.TXT7days)data;
				// Add throws on a repeated id.
				tableDic.Add(table.id, table);
			}
		}

        /// <summary>
        /// Enumerates the stored dictionary itself, so changing it during a loop invalidates the
        /// enumerator.
        /// </summary>
        public Dictionary<sbyte, TXTFactory.TXT7days>.Enumerator GetEnumerator()
        {
            return tableDic.GetEnumerator();
        }
    }
}
