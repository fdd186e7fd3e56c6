/*
 * Holds item market rows in an id-keyed dictionary filled by TxtComplete and queried through the
 * shared instance; the key is the row's id field even though GetTable names its parameter itemId.
 */
using System.Collections.Generic;
using g.txt;

namespace legend.battle.logic
{
	/// <summary>
	/// 道具商店表读取类
	/// </summary>
	public class ItemMarketReader : GTXTStorage
	{
		protected Dictionary<int, TXTFactory.TXTitemmarket> tableDic = new Dictionary<int, TXTFactory.TXTitemmarket>();

		public ItemMarketReader()
		{
		}

		protected static ItemMarketReader instance = new ItemMarketReader();

		/// <summary>
		/// 取一个全局实例<para/>
		/// 用来快速引用一些已初始化的数据
		/// </summary>
		public static ItemMarketReader GetInstance()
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
				TXTFactory.TXTitemmarket table = (TXTFactory.TXTitemmarket)storage;
				// A repeated id throws ArgumentException out of ReadTXT, leaving later rows
				// unindexed.
				tableDic.Add(table.id, table);
			}
		}

		/// <summary>
		/// 通过ID取一行表
		/// </summary>
		/// <param name="itemId">标识</param>
		public TXTFactory.TXTitemmarket GetTable(int itemId)
		{
			if(tableDic.ContainsKey(itemId))
			{
				return tableDic[itemId];
			}
			// An unknown key returns null.
			return null;
		}
	}
}
