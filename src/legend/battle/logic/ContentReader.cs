/*
 * Singleton store of help-content rows keyed by id: TxtComplete fills the dictionary from the
 * loaded list, and GetTable returns the matching row, or null for an unknown id.
 */
using System.Collections.Generic;
using g.txt;
using static g.txt.TXTFactory;

namespace legend.battle.logic
{
	public class ContentReader : GTXTStorage	 {
		protected Dictionary<int, TXThelp_content> tableDic = new Dictionary<int, TXThelp_content>();

		public ContentReader() : base()
		{
		}
		

		protected static ContentReader instance = new ContentReader(); 

		public static ContentReader GetInstance() {
			return instance;
		}

		public override void TxtComplete(List<GTXT> dataList)
		{
			for (int i = 0; i < dataList.Count; i++)
			{
				GTXT gtxt =  dataList[i];
				TXThelp_content table = gtxt as TXThelp_content;
				// Dictionary.Add throws on a duplicate id, and a row of another type becomes null
				// through the as cast, so reading table.id then throws.
				tableDic.Add(table.id, table);
			}
		}

		public TXThelp_content GetTable(int id) {
			if (tableDic.ContainsKey(id))
			{
				return tableDic[id];
			}
			return null;
		}
		
		public Dictionary<int, TXThelp_content>.Enumerator GetEnumerator() {
			// Enumerates the live dictionary, so the enumerator is invalidated if rows are added
			// while it is in use.
			return tableDic.GetEnumerator();
		}
	}
}
