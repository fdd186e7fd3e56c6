/*
 * Indexes chapter rows by id on a shared instance. It offers lookup with null for unknown ids, the
 * row count, and the whole dictionary.
 */
using System.Collections.Generic;
using g.txt;
using static g.txt.TXTFactory;
using UnityEngine;

namespace legend.battle.logic
{
    public class ChapterReader : GTXTStorage
    {
        protected Dictionary<int, TXTchapter> tableDic = new Dictionary<int, TXTchapter>();

        protected static ChapterReader instance = new ChapterReader();       // 静态变量instance
        public static ChapterReader GetInstance()
        {
            return instance;
        }

        public override void TxtComplete(List<GTXT> dataList)
        {
            foreach (GTXT txt in dataList)
            {
                TXTchapter tmp = txt as TXTchapter;
                // A repeated chapter id makes Add throw.
                tableDic.Add(tmp.id, tmp);
            }
        }

        public TXTchapter GetTable(int chapterID)
        {
            if (tableDic.ContainsKey(chapterID))
            {
                return tableDic[chapterID];
            }
            return null;
        }
        /// <summary>
        /// Counts rows, not the largest id, and the two differ when ids skip numbers.
        /// </summary>
        public int GetTableSize()
        {
            return tableDic.Count;
        }

        /// <summary>
        /// Returns the live dictionary, so changes made through it are seen by every caller of this
        /// singleton.
        /// </summary>
        public Dictionary<int, TXTchapter> GetTableDic()
        {
            return tableDic;
        }
    }
}
