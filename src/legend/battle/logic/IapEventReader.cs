/*
 * Stores personal top-up event rows keyed by event_id; TxtComplete fills the dictionary during a
 * load, and lookups by event_id or iteration over values run against the single shared instance.
 */
using System.Collections.Generic;
using g.txt;
using UnityEngine;
using LitJson;
using com.tellaren.legend.net.protocol;

namespace legend.battle.logic
{
    /// <summary>
    /// 充值个人活动
    /// </summary>
    public class IapEventReader : GTXTStorage
    {
        protected Dictionary<int, TXTFactory.TXTiap_event> tableDic = new Dictionary<int, TXTFactory.TXTiap_event>();

        public IapEventReader()
        {
        }

        protected static IapEventReader instance = new IapEventReader();

        /// <summary>
        /// 取一个全局实例<para/>
        /// 用来快速引用一些已初始化的数据
        /// </summary>
        public static IapEventReader GetInstance()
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
                TXTFactory.TXTiap_event table = (TXTFactory.TXTiap_event)storage;
                // The key is event_id, so a repeated event_id throws ArgumentException and the
                // remaining rows are not indexed.
                tableDic.Add(table.event_id, table);
            }
        }

        /// <summary>
        /// 通过ID取一行表
        /// </summary>
        /// <param name="event_id">标识</param>
        public TXTFactory.TXTiap_event GetTable(int event_id)
        {
            if (tableDic.ContainsKey(event_id))
            {
                return tableDic[event_id];
            }
            // A missing event_id yields null, never an exception.
            return null;
        }

        public Dictionary<int, TXTFactory.TXTiap_event>.ValueCollection.Enumerator GetEnumerator()
        {
            // Yields row values only, in the dictionary's own order.
            return tableDic.Values.GetEnumerator();
        }
    }
}
