/*
 * Stores supply rows by id in one shared instance, filled by TxtComplete; rows are then fetched by
 * id or enumerated without their ids.
 */
using System.Collections.Generic;
using g.txt;
namespace legend.battle.logic
{
	/// <summary>
	/// supply表
	/// </summary>
	public class SupplyReader : GTXTStorage
	{
		protected Dictionary<int, TXTFactory.TXTsupply> tableDic = new Dictionary<int, TXTFactory.TXTsupply> ();
		public SupplyReader(){
		}

		protected static SupplyReader instance = new SupplyReader();
		public static SupplyReader GetInstance()
		{
			return instance;
		}
		
		public override void TxtComplete(List<GTXT> dataList)
		{
			foreach (GTXT info in dataList)
			{
				TXTFactory.TXTsupply d = info as TXTFactory.TXTsupply;
				// A repeated id makes Add throw.
				tableDic.Add (d.id,d);
			}
		}

		public TXTFactory.TXTsupply GetTable(int id){
			// An unknown id yields null instead of an exception.
			if (tableDic.ContainsKey (id)) {
				return tableDic [id];
			} else {
				return null;
			}
		}
		public Dictionary<int, TXTFactory.TXTsupply>.ValueCollection.Enumerator GetEnumerator(){
			return tableDic.Values.GetEnumerator ();
		}
	}
}
