/*
 * Builds an id-keyed dictionary of gold finger rows when ReadTXT calls TxtComplete, then serves
 * rows by id with null on a miss, or as a sequence of values.
 */
using System.Collections.Generic;
using com.tellaren.legend.net.protocol;
using g.txt;
using LitJson;
using UnityEngine;

namespace legend.battle.logic
{
	/// <summary>
	/// 第二货币表读取类
	/// </summary>
	public class GoldFingerReader : GTXTStorage
	{
		protected Dictionary<int, TXTFactory.TXTgold_finger> tableDic = new Dictionary<int, TXTFactory.TXTgold_finger>();

		public GoldFingerReader()
		{
		}

		protected static GoldFingerReader instance = new GoldFingerReader();

		/// <summary>
		/// 取一个全局实例<para/>
		/// 用来快速引用一些已初始化的数据
		/// </summary>
		public static GoldFingerReader GetInstance()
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
				TXTFactory.TXTgold_finger table = (TXTFactory.TXTgold_finger)storage;
				// A second row with the same id throws ArgumentException from Add.
				tableDic.Add(table.id, table);
			}
		}

		/// <summary>
		/// 通过ID取一行表
		/// </summary>
		/// <param name="id">标识</param>
		public TXTFactory.TXTgold_finger GetTable(int id)
		{
			if(tableDic.ContainsKey(id))
			{
				return tableDic[id];
			}
			return null;
		}

		public Dictionary<int, TXTFactory.TXTgold_finger>.ValueCollection.Enumerator GetEnumerator()
		{
			// Foreach over the reader yields row values only; each row's id is still in its id
			// field.
			return tableDic.Values.GetEnumerator();
		}
	}
}
