/*
 * Maps language keys (locid) to text rows with case-sensitive keys; Clear empties the map so the
 * table can be loaded again without duplicate-key errors.
 */
using System.Collections.Generic;
using g.txt;

namespace legend.battle.logic
{
	/// <summary>
	/// 语言表读取类
	/// </summary>
	public class LanguageReader : GTXTStorage
	{
		protected Dictionary<string, TXTFactory.TXTbaselanguage> tableDic = new Dictionary<string, TXTFactory.TXTbaselanguage>();

		public LanguageReader()
		{
		}

		protected static LanguageReader instance = new LanguageReader();

		/// <summary>
		/// 取一个全局实例<para/>
		/// 用来快速引用一些已初始化的数据
		/// </summary>
		public static LanguageReader GetInstance()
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
				TXTFactory.TXTbaselanguage table = (TXTFactory.TXTbaselanguage)storage;
				// A null locid throws ArgumentNullException; a repeated locid, or a reload without
				// Clear, throws ArgumentException.
				tableDic.Add(table.locid, table);
			}
		}

		/// <summary>
		/// 通过键取一行表
		/// </summary>
		/// <param name="key">标识</param>
		public TXTFactory.TXTbaselanguage GetTable(string key)
		{
			// A null key throws ArgumentNullException here; an unknown key returns null.
			if(tableDic.ContainsKey(key))
			{
				return tableDic[key];
			}
			return null;
		}

		public void Clear()
		{
			tableDic.Clear();
		}
	}
}
