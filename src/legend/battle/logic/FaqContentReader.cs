/*
 * Keeps FAQ content rows in an id-keyed dictionary, filled by TxtComplete and read through the
 * shared instance by id or by iteration.
 */
using System.Collections.Generic;
using com.tellaren.legend.net.protocol;
using g.txt;
using LitJson;
using UnityEngine;

namespace legend.battle.logic
{
	public class FaqContentReader : GTXTStorage
	{
		protected Dictionary<int, TXTFactory.TXTfaq_content> tableDic = new Dictionary<int, TXTFactory.TXTfaq_content>();
		 

		public FaqContentReader()
		{
		}

		protected static FaqContentReader instance = new FaqContentReader();

		/// <summary>
		/// 取一个全局实例<para/>
		/// 用来快速引用一些已初始化的数据
		/// </summary>
		public static FaqContentReader GetInstance()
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
				TXTFactory.TXTfaq_content table = (TXTFactory.TXTfaq_content)storage;
				// A repeated id throws ArgumentException, which propagates out of ReadTXT.
				tableDic.Add(table.id, table);
			}
			
		}

		/// <summary>
		/// 通过ID取一行表
		/// </summary>
		/// <param name="id">标识</param>
		public TXTFactory.TXTfaq_content GetTable(int id)
		{
			if(tableDic.ContainsKey(id))
			{
				return tableDic[id];
			}
			return null;
		}

		public Dictionary<int, TXTFactory.TXTfaq_content>.Enumerator GetEnumerator()
		{
			// This public GetEnumerator lets callers foreach over the reader and receive key/value
			// pairs; Dictionary promises no particular order.
			return tableDic.GetEnumerator();
		}
	}
}
