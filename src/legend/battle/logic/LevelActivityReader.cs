/*
 * Indexes level activity rows by id through GetKey and offers lookup by id, the row count and the
 * live dictionary from the shared instance.
 */
using System.Collections.Generic;
using com.tellaren.legend.net.protocol;
using g.txt;
using LitJson;
using UnityEngine;

namespace legend.battle.logic
{
	public class LevelActivityReader : GTXTStorage
	{
		protected Dictionary<int, TXTFactory.TXTlevelactivity> tableDic = new Dictionary<int, TXTFactory.TXTlevelactivity>();

		public LevelActivityReader()
		{
		}

		protected static LevelActivityReader instance = new LevelActivityReader();

		/// <summary>
		/// 取一个全局实例<para/>
		/// 用来快速引用一些已初始化的数据
		/// </summary>
		public static LevelActivityReader GetInstance()
		{
			return instance; 
		}

		protected int GetKey(int levelDailyID)
		{
			// TxtComplete and GetTable both route keys through here, so a change to this mapping
			// applies to storage and lookup alike; it returns the id unchanged.
			return levelDailyID;
		}

		/// <summary>
		/// 表读取完毕后的回调
		/// </summary>
		public override void TxtComplete(List<GTXT> dataList)
		{
			foreach (GTXT storage in dataList)
			{
				TXTFactory.TXTlevelactivity table = (TXTFactory.TXTlevelactivity)storage;
				tableDic.Add(GetKey(table.id), table);
			}
			
		}

		/// <summary>
		/// 通过ID取一行表
		/// </summary>
		/// <param name="levelDailyID">标识</param>
		public TXTFactory.TXTlevelactivity GetTable(int levelDailyID)
		{
			// An unknown id throws KeyNotFoundException.
			return tableDic[GetKey(levelDailyID)];
		}

		public int GetTableSize()
		{
			// Counts indexed rows; after a load cut short by a duplicate id, it counts only the
			// rows added before that id.
			return tableDic.Count;
		}

		public Dictionary<int, TXTFactory.TXTlevelactivity> GetTableDic()
		{
			return tableDic;
		}
	}
}
