/*
 * Singleton that indexes cumulative-cost rows by id when TxtComplete receives the loaded list, and
 * hands out single rows or the whole map.
 */
using System.Collections.Generic;
using g.txt;
using static g.txt.TXTFactory;

namespace legend.battle.logic
{
	public class CumulativeCostReader : GTXTStorage	 {
		protected Dictionary<int, TXTcumulativecost> tableDic = new Dictionary<int, TXTcumulativecost>();

		public CumulativeCostReader() : base()
		{
		}
		

		protected static CumulativeCostReader instance = new CumulativeCostReader(); 

		public static CumulativeCostReader GetInstance() {
			return instance;
		}

		public override void TxtComplete(List<GTXT> dataList)
		{
			for (int i = 0; i < dataList.Count; i++)
			{
				GTXT gtxt =  dataList[i];
				TXTcumulativecost table = gtxt as TXTcumulativecost;
				tableDic.Add(table.id, table);
			}
		}

		public TXTcumulativecost GetTable(int id) {
			// The indexer throws KeyNotFoundException for an unknown id instead of returning null.
			return tableDic[id];
		}
		
		public Dictionary<int, TXTcumulativecost> GetTableDic () {
			// Returns the internal dictionary itself, so any change a caller makes affects later
			// lookups.
			return tableDic;
		}
	}
}
