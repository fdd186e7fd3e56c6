/*
 * Singleton that indexes drop-library rows by id once TxtComplete receives the loaded list, and
 * exposes single rows, the row count and the map itself.
 */
using System.Collections.Generic;
using g.txt;
using static g.txt.TXTFactory;

namespace legend.battle.logic
{
	public class DropLibReader : GTXTStorage	 {
		protected Dictionary<int, TXTdrop_lib> tableDic = new Dictionary<int, TXTdrop_lib>();

		public DropLibReader() : base()
		{
		}
		

		protected static DropLibReader instance = new DropLibReader(); 

		public static DropLibReader GetInstance() {
			return instance;
		}

		public override void TxtComplete(List<GTXT> dataList)
		{
			for (int i = 0; i < dataList.Count; i++)
			{
				GTXT gtxt =  dataList[i];
				TXTdrop_lib table = gtxt as TXTdrop_lib;
				tableDic.Add(table.id, table);
			}
		}

		public TXTdrop_lib GetTable(int chapterID) {
			// The argument is matched against the row id used as the key in TxtComplete, and an
			// unknown value throws KeyNotFoundException.
			return tableDic[chapterID];
		}
		
		public int GetTableSize() {
			return tableDic.Count;
		}
		
		public Dictionary<int, TXTdrop_lib> GetTableDic () {
			// Returns the internal dictionary itself, so changes a caller makes are visible to
			// later lookups.
			return tableDic;
		}
	}
}
