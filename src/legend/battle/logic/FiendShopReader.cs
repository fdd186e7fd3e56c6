/*
 * Loads fiend market rows into an id-keyed dictionary and serves them by id or by iterating the
 * values alone, through the single static instance.
 */
using System.Collections.Generic;
using g.txt;
using UnityEngine;
using LitJson;
using com.tellaren.legend.net.protocol;

namespace legend.battle.logic
{
    /// <summary>
    /// 魔剑剑市
    /// </summary>
    public class FiendShopReader : GTXTStorage
    {
        protected Dictionary<int, TXTFactory.TXTfiendmarket> tableDic = new Dictionary<int, TXTFactory.TXTfiendmarket>();

        public FiendShopReader()
        {
        }

        protected static FiendShopReader instance = new FiendShopReader();

        /// <summary>
        /// 取一个全局实例<para/>
        /// 用来快速引用一些已初始化的数据
        /// </summary>
        public static FiendShopReader GetInstance()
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
                TXTFactory.TXTfiendmarket table = (TXTFactory.TXTfiendmarket)storage;
                // A duplicate id stops indexing with ArgumentException.
                tableDic.Add(table.id, table);
            }
        }

        /// <summary>
        /// 通过ID取一行表
        /// </summary>
        /// <param name="id">标识</param>
        public TXTFactory.TXTfiendmarket GetTable(int id)
        {
            // There is no existence check: an unknown id throws KeyNotFoundException instead of
            // returning null as several other readers here do.
            return tableDic[id];
        }

        /// <summary>
        /// 遍历全部商品
        /// </summary>
        public Dictionary<int, TXTFactory.TXTfiendmarket>.ValueCollection.Enumerator GetEnumerator()
        {
            // Enumerates rows without their keys, so foreach over the reader yields TXTfiendmarket
            // values directly.
            return tableDic.Values.GetEnumerator();
        }
    }
}
