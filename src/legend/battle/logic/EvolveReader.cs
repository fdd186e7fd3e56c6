/*
 * Indexes evolve rows by id through TxtComplete and answers queries from the shared instance,
 * either null-safe via GetTable or directly via IsCanEvolve.
 */
using System.Collections.Generic;
using g.txt;
using UnityEngine;
using LitJson;
using com.tellaren.legend.net.protocol;

namespace legend.battle.logic
{
	public class EvolveReader : GTXTStorage
	{
        protected Dictionary<int, TXTFactory.TXTevolve> tableDic = new Dictionary<int, TXTFactory.TXTevolve>();

		public EvolveReader()
		{
		}

		protected static EvolveReader instance = new EvolveReader();

		/// <summary>
		/// 取一个全局实例<para/>
		/// 用来快速引用一些已初始化的数据
		/// </summary>
		public static EvolveReader GetInstance()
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
				TXTFactory.TXTevolve table = (TXTFactory.TXTevolve)storage;
				// A duplicate id throws ArgumentException, which ReadTXT does not catch.
				tableDic.Add(table.id, table);
			}

		}

		/// <summary>
		/// 通过ID取一行表
		/// </summary>
		/// <param name="id">标识</param>
		public TXTFactory.TXTevolve GetTable(int id)
		{
			if(tableDic.ContainsKey(id))
			{
				return tableDic[id];
			}
			return null;
		}

        /// <summary>
        /// 是否可以进化
        /// </summary>
        public bool IsCanEvolve(int charID)
        {
            // Unlike GetTable, an unknown charID throws KeyNotFoundException; a next_id of zero or
            // below gives false.
            return tableDic[charID].next_id > 0;
        }
	}
}
