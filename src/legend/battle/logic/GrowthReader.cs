/*
 * Indexes growth rows by their level field and hands out single rows or the whole dictionary from
 * the shared instance.
 */
using System.Collections.Generic;
using com.tellaren.legend.net.protocol;
using g.txt;
using LitJson;
using UnityEngine;

namespace legend.battle.logic
{
	/// <summary>
	/// 经验表
	/// </summary>
	public class GrowthReader : GTXTStorage
	{
		protected Dictionary<int, TXTFactory.TXTgrowth> tableDic = new Dictionary<int, TXTFactory.TXTgrowth>();

		public GrowthReader()
		{
		}
		
		protected static GrowthReader instance = new GrowthReader();
		
		public static GrowthReader GetInstance()
		{
			return instance;
		}
		
		public override void TxtComplete(List<GTXT> dataList)
		{
			foreach (GTXT storage in dataList)
			{
				TXTFactory.TXTgrowth table = (TXTFactory.TXTgrowth)storage;
				tableDic.Add(table.level, table);
			}
		}

		public TXTFactory.TXTgrowth GetTable(int level)
		{
			// A level with no row throws KeyNotFoundException.
			return tableDic[level];
		}

		public Dictionary<int, TXTFactory.TXTgrowth> GetTableDic()
		{
			// The returned dictionary is the live store, not a copy.
			return tableDic;
		}
	}
}
