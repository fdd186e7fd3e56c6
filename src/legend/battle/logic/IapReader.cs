/*
 * Indexes top-up rows by id and can also find a row by its store product id on either platform.
 */
using System.Collections.Generic;
using g.txt;
using UnityEngine;
using LitJson;
using com.tellaren.legend.net.protocol;

namespace legend.battle.logic
{
	/// <summary>
	/// 充值活动
	/// </summary>
	public class IapReader : GTXTStorage
	{
		protected Dictionary<int, TXTFactory.TXTiap> tableDic = new Dictionary<int, TXTFactory.TXTiap>();

		public IapReader()
		{
		}

		protected static IapReader instance = new IapReader();

		/// <summary>
		/// 取一个全局实例<para/>
		/// 用来快速引用一些已初始化的数据
		/// </summary>
		public static IapReader GetInstance()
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
				TXTFactory.TXTiap table = (TXTFactory.TXTiap)storage;
				// A repeated id throws ArgumentException.
				tableDic.Add(table.id, table);
			}
		}

		/// <summary>
		/// 通过ID取一行表
		/// </summary>
		/// <param name="id">标识</param>
		public TXTFactory.TXTiap GetTable(int id)
		{
			if(tableDic.ContainsKey(id))
			{
				return tableDic[id];
			}
			return null;
		}

        /// <summary>
        /// Scans every row and returns the first whose iap_id_android or iap_id_ios equals id by
        /// ordinal string comparison, or null; if two rows share a product id, the one returned
        /// depends on enumeration order.
        /// </summary>
        public TXTFactory.TXTiap GetTable(string id)
        {
            foreach (TXTFactory.TXTiap _txtiap in tableDic.Values)
            {
                if (_txtiap.iap_id_android == id || _txtiap.iap_id_ios == id)
                {
                    return _txtiap;
                }
            }
            return null;
        }

		public Dictionary<int, TXTFactory.TXTiap>.ValueCollection.Enumerator GetEnumerator()
		{
			// Yields row values only.
			return tableDic.Values.GetEnumerator();
		}
	}
}
