/*
 * Indexes help category rows by short id on a shared instance. It offers single-row lookup, with
 * null for unknown ids, and foreach over all rows.
 */
using g.txt;
using static g.txt.TXTFactory;
using UnityEngine;
using System.Collections.Generic;

namespace legend.battle.logic
{
    public class CategoryReader : GTXTStorage
    {
        protected Dictionary<short, TXThelp_category> tableDic = new Dictionary<short, TXThelp_category>();

        protected static CategoryReader instance = new CategoryReader();
        public static CategoryReader GetInstance()
        {
            return instance;
        }

        public override void TxtComplete(List<GTXT> dataList)
        {
            foreach (GTXT txt in dataList)
            {
                TXThelp_category tmp = txt as TXThelp_category;
                // Duplicate ids make Add throw.
                tableDic.Add(tmp.id, tmp);
            }
        }

        public TXThelp_category GetTable(short id)
        {
            if (tableDic.ContainsKey(id))
            {
                return tableDic[id];
            }
            return null;
        }

        /// <summary>
        /// Returning the dictionary's enumerator lets foreach run directly over the reader, and
        /// modifying tableDic during the loop makes the enumerator throw.
        /// </summary>
        public Dictionary<short, TXThelp_category>.Enumerator GetEnumerator()
        {
            return tableDic.GetEnumerator();
        }
    }
}
