/*
 * Stores start_task rows by id in one shared instance, filled by TxtComplete and then read by id,
 * by count or by enumerating id-row pairs.
 */
using System.Collections.Generic;
using g.txt;
namespace legend.battle.logic
{
	/// <summary>
	/// start_task表
	/// </summary>
	public class StartTaskReader : GTXTStorage
	{
		protected Dictionary<int, TXTFactory.TXTstart_task> tableDic = new Dictionary<int, TXTFactory.TXTstart_task> ();
		public StartTaskReader(){
		}

		protected static StartTaskReader instance = new StartTaskReader();
		public static StartTaskReader GetInstance()
		{
			return instance;
		}
		
		public override void TxtComplete(List<GTXT> dataList)
		{
			foreach (GTXT info in dataList)
			{
				TXTFactory.TXTstart_task d = info as TXTFactory.TXTstart_task;
				tableDic.Add (d.id,d);
			}
		}

		public TXTFactory.TXTstart_task GetTable(int id){

			// Unlike the other readers, an unknown id is not turned into null: the indexer throws
			// KeyNotFoundException.
			return tableDic [id];
		}

		public Dictionary<int, TXTFactory.TXTstart_task>.Enumerator GetEnumerator(){
			return tableDic.GetEnumerator ();
		}
		public int GetTableCount(){
			return tableDic.Count;
		}
	}
}
