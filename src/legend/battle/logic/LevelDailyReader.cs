/*
 * Keeps daily level rows keyed through GetKey and exposes a single row by id, the number of rows
 * and the live dictionary.
 */
using System.Collections.Generic;
using com.tellaren.legend.net.protocol;
using g.txt;
using LitJson;
using UnityEngine;

namespace legend.battle.logic
{
	public class LevelDailyReader : GTXTStorage
	{
		protected Dictionary<int, TXTFactory.TXTleveldaily> tableDic = new Dictionary<int, TXTFactory.TXTleveldaily>();

		public LevelDailyReader()
		{
		}

		protected static LevelDailyReader instance = new LevelDailyReader();

		/// <summary>
		/// 取一个全局实例<para/>
		/// 用来快速引用一些已初始化的数据
		/// </summary>
		public static LevelDailyReader GetInstance()
		{
			return instance; 
		}

		protected int GetKey(int levelDailyID)
		{
			// Returns the id unchanged; storage and lookup both pass through here, so they always
			// agree on keys.
			return levelDailyID;
		}

		/// <summary>
		/// 表读取完毕后的回调
		/// </summary>
		public override void TxtComplete(List<GTXT> dataList)
		{
			foreach (GTXT storage in dataList)
			{
				TXTFactory.TXTleveldaily table = (TXTFactory.TXTleveldaily)storage;
				tableDic.Add(GetKey(table.id), table);
			}
			
		}

		/// <summary>
		/// 通过ID取一行表
		/// </summary>
		/// <param name="levelDailyID">标识</param>
		public TXTFactory.TXTleveldaily GetTable(int levelDailyID)
		{
			// A missing id throws KeyNotFoundException instead of returning null.
			return tableDic[GetKey(levelDailyID)];
		}

		public int GetTableSize()
		{
			return tableDic.Count;
		}

		public Dictionary<int, TXTFactory.TXTleveldaily> GetTableDic()
		{
			// Callers get the stored dictionary itself, so their edits affect GetTable and
			// GetTableSize.
			return tableDic;
		}
	}
}
