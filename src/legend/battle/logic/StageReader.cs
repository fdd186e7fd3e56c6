/*
 * Stores stage rows by id in one shared instance: TxtComplete fills the table from the loaded row
 * list, then GetTable, GetTableDic and GetFirstTable read it.
 */
using System.Collections.Generic;
using g.txt;
namespace legend.battle.logic
{
	/// <summary>
	/// stage表
	/// </summary>
	public class StageReader : GTXTStorage
	{
		protected Dictionary<int, TXTFactory.TXTstage> tableDic = new Dictionary<int, TXTFactory.TXTstage> ();
		public StageReader(){
		}

		protected static StageReader instance = new StageReader();
		public static StageReader GetInstance()
		{
			return instance;
		}
		
		public override void TxtComplete(List<GTXT> dataList)
		{
			foreach (GTXT info in dataList)
			{
				TXTFactory.TXTstage d = info as TXTFactory.TXTstage;
				// Dictionary.Add throws if two rows share an id.
				tableDic.Add (d.id,d);
			}
		}

		public TXTFactory.TXTstage GetTable(int stageID){
			if (tableDic.ContainsKey (stageID)) {
				return tableDic [stageID];
			} else {
				return null;
			}
		}

		public Dictionary<int, TXTFactory.TXTstage> GetTableDic(){
			return tableDic;
		}
		/// <summary>
		/// Returns whichever row the dictionary enumerates first, or null when the table is empty.
		/// </summary>
		public TXTFactory.TXTstage GetFirstTable(){
			foreach (KeyValuePair<int, TXTFactory.TXTstage> pair in tableDic) {
				return pair.Value;
			}
			return null;
		}
	}
}
