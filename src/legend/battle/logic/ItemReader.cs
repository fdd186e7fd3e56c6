/*
 * Indexes base item rows by item_id as ReadTXT delivers them and returns a row by item id, or null
 * when absent.
 */
using System.Collections.Generic;
using g.txt;

namespace legend.battle.logic
{
	/// <summary>
	/// 道具表读取类
	/// </summary>
	public class ItemReader : GTXTStorage
	{
		protected Dictionary<int, TXTFactory.TXTbaseitem> tableDic = new Dictionary<int, TXTFactory.TXTbaseitem>();

		public ItemReader()
		{
		}

		protected static ItemReader instance = new ItemReader();

		/// <summary>
		/// 取一个全局实例<para/>
		/// 用来快速引用一些已初始化的数据
		/// </summary>
		public static ItemReader GetInstance()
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
				TXTFactory.TXTbaseitem table = (TXTFactory.TXTbaseitem)storage;
				// A duplicate item_id throws ArgumentException and stops indexing.
				tableDic.Add(table.item_id, table);
			}
		}

		/// <summary>
		/// 通过ID取一行表
		/// </summary>
		/// <param name="itemId">标识</param>
		public TXTFactory.TXTbaseitem GetTable(int itemId)
		{
			if(tableDic.ContainsKey(itemId))
			{
				return tableDic[itemId];
			}
			// A missing id returns null rather than throwing.
			return null;
		}
	}
}
