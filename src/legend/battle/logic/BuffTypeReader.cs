/*
 * Indexes buff type rows by id on a shared instance and returns a row, or null when the id has no
 * row.
 */
using System.Collections.Generic;
using g.txt;
using static g.txt.TXTFactory;
using UnityEngine;

namespace legend.battle.logic
{
    public class BuffTypeReader : GTXTStorage
    {
        protected Dictionary<int, TXTbuff_type> tableDic = new Dictionary<int, TXTbuff_type>();

        protected static BuffTypeReader instance = new BuffTypeReader();       // 静态变量instance
        public static BuffTypeReader GetInstance()
        {
            return instance;
        }

        public override void TxtComplete(List<GTXT> dataList)
        {
            foreach (GTXT txt in dataList)
            {
                TXTbuff_type tmp = txt as TXTbuff_type;
                // A repeated id makes Add throw, stopping the load at that row.
                tableDic.Add(tmp.id, tmp);
            }
        }

        //按ID获取对应的纯数据信息
        public TXTbuff_type GetTable(int id)
        {
            // The key is checked first, so unknown ids give null rather than KeyNotFoundException.
            if (tableDic.ContainsKey(id))
            {
                return tableDic[id];
            }
            return null;
        }

    }
}
