/*
 * Singleton that indexes cumulative-purchase rows by id when TxtComplete receives the loaded list,
 * and hands out single rows or the whole map.
 */
using System.Collections.Generic;
using g.txt;
using static g.txt.TXTFactory;

namespace legend.battle.logic
{
	public class CumulativePurchaseReader : GTXTStorage	 {
		protected Dictionary<int, TXTcumulativepurchase> tableDic = new Dictionary<int, TXTcumulativepurchase>();

		public CumulativePurchaseReader() : base()
		{
		}
		

		protected static CumulativePurchaseReader instance = new CumulativePurchaseReader(); 

		public static CumulativePurchaseReader GetInstance() {
			return instance;
		}

		public override void TxtComplete(List<GTXT> dataList)
		{
			for (int i = 0; i < dataList.Count; i++)
			{
				GTXT gtxt =  dataList[i];
				TXTcumulativepurchase table = gtxt as TXTcumulativepurchase;
				// Dictionary.Add throws if two rows share an id.
				tableDic.Add(table.id, table);
			}
		}

		public TXTcumulativepurchase GetTable(int id) {
			// Throws KeyNotFoundException for an unknown id rather than returning null.
			return tableDic[id];
		}

		public Dictionary<int, TXTcumulativepurchase> GetTableDic () {
			return tableDic;
		}
	}
}
