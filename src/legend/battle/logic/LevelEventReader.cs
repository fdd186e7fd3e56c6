/*
 * Indexes level event rows by id via GetKey and serves them by id, by count or as the whole
 * dictionary through the static instance.
 */
using System.Collections.Generic;
using g.txt;
using UnityEngine;
using LitJson;
using com.tellaren.legend.net.protocol;

	namespace legend.battle.logic
{
	/// <summary>
	/// 其他统计
	/// </summary>
	public class LevelEventReader : GTXTStorage
	{
		protected Dictionary<int, TXTFactory.TXTlevelevent> tableDic = new Dictionary<int, TXTFactory.TXTlevelevent>();

		public LevelEventReader()
		{
		}

		protected static LevelEventReader instance = new LevelEventReader();

		/// <summary>
		/// 取一个全局实例<para/>
		/// 用来快速引用一些已初始化的数据
		/// </summary>
		public static LevelEventReader GetInstance()
		{
			return instance; 
		}

		protected int GetKey(int levelDailyID)
		{
			// An identity key mapping shared by TxtComplete and GetTable, so changing it changes
			// both sides at once.
			return levelDailyID;
		}

		/// <summary>
		/// 表读取完毕后的回调
		/// </summary>
		public override void TxtComplete(List<GTXT> dataList)
		{
			foreach (GTXT storage in dataList)
			{
				TXTFactory.TXTlevelevent table = (TXTFactory.TXTlevelevent)storage;
				// A repeated id throws ArgumentException out of ReadTXT.
				tableDic.Add(GetKey(table.id), table);
			}

		}

		/// <summary>
		/// 通过ID取一行表
		/// </summary>
		/// <param name="levelDailyID">标识</param>
		public TXTFactory.TXTlevelevent GetTable(int levelDailyID)
		{
			// An unknown id throws KeyNotFoundException.
			return tableDic[GetKey(levelDailyID)];
		}

		public int GetTableSize()
		{
			return tableDic.Count;
		}

		public Dictionary<int, TXTFactory.TXTlevelevent> GetTableDic()
		{
			// This is the live dictionary, not a copy.
			return tableDic;
		}
	}
}
