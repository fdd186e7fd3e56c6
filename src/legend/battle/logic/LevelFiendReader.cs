/*
 * Indexes fiend level rows by id and returns one by id, the live dictionary, or whichever row the
 * dictionary enumerates first.
 */
using System.Collections.Generic;
using com.tellaren.legend.net.protocol;
using g.txt;

namespace legend.battle.logic
{
    /// <summary>
    /// 魔剑比武表读取类
    /// </summary>
    public class LevelFiendReader : GTXTStorage
    {
        protected Dictionary<int, TXTFactory.TXTlevelfiend> tableDic = new Dictionary<int, TXTFactory.TXTlevelfiend>();

        public LevelFiendReader()
        {
        }

        protected static LevelFiendReader instance = new LevelFiendReader();

        /// <summary>
        /// 取一个全局实例<para/>
        /// 用来快速引用一些已初始化的数据
        /// </summary>
        public static LevelFiendReader GetInstance()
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
                TXTFactory.TXTlevelfiend table = (TXTFactory.TXTlevelfiend)storage;
                // A duplicate id throws ArgumentException and leaves later rows unindexed.
                tableDic.Add(table.id, table);
            }
        }

		/// <summary>
        /// 通过ID取一行表
        /// </summary>
        /// <param name="levelID">标识</param>
        public TXTFactory.TXTlevelfiend GetTable(int levelID)
        {
            // An unknown levelID throws KeyNotFoundException.
            return tableDic[levelID];
        }

        public Dictionary<int, TXTFactory.TXTlevelfiend> GetTableDic()
        {
            return tableDic;
        }

		/// <summary>
		/// 魔剑比武第一关
		/// </summary>
		/// <returns>The table.</returns>
		public TXTFactory.TXTlevelfiend GetFirstTable()
		{
			// Returns on the first pass, so this is the first value in enumeration order;
			// Dictionary promises no order, so it need not be the lowest id.
			foreach (KeyValuePair<int,TXTFactory.TXTlevelfiend> keyValuePair in tableDic)
			{
				return keyValuePair.Value;
			}
			// Reached only when the table is empty, for example before any load.
			return null;
		}
    }
}
