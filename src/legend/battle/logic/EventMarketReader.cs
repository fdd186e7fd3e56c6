/*
 * Holds the event market table in a dictionary keyed by row id, filled by TxtComplete after
 * GTXTStorage.ReadTXT parses the file, and shared through the static instance.
 */
using System.Collections.Generic;
using g.txt;

namespace legend.battle.logic
{
	/// <summary>
	/// 商店活动表读取类
	/// </summary>
	public class EventMarketReader : GTXTStorage
	{
		protected Dictionary<int, TXTFactory.TXTeventmarket> tableDic = new Dictionary<int, TXTFactory.TXTeventmarket>();
		public EventMarketReader()
		{
		}

		protected static EventMarketReader instance = new EventMarketReader();

		/// <summary>
		/// 取一个全局实例<para/>
		/// 用来快速引用一些已初始化的数据
		/// </summary>
		public static EventMarketReader GetInstance()
		{
			return instance;
		}

		/// <summary>
		/// 表读取完毕后的回调
		/// </summary>
		public override void TxtComplete(List<GTXT> dataList)
		{
			foreach (GTXT storage in dataList)
			{
				TXTFactory.TXTeventmarket table = (TXTFactory.TXTeventmarket)storage;
				// A repeated id, or loading the file twice into this instance, throws
				// ArgumentException here and leaves the remaining rows unindexed.
				tableDic.Add(table.id, table);
			}
		}

		/// <summary>
		/// 通过ID取一行表
		/// </summary>
		/// <param name="emid">标识</param>
		public TXTFactory.TXTeventmarket GetTable(int emid)
		{
			if(tableDic.ContainsKey(emid))
			{
				return tableDic[emid];
			}
			return null;
		}


		/// <summary>
		/// 获取商品列表
		/// </summary>
		public Dictionary<int, TXTFactory.TXTeventmarket> GetMarketList()
		{
			// Returns the live dictionary, so a caller's edits change what GetTable sees.
			return tableDic;
		}
	}
}
