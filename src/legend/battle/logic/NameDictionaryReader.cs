/*
 * Groups the word column of TXTname_dictionary rows into one list per type value, held in a
 * singleton.
 */
using System.Collections.Generic;
using g.txt;
using g;

namespace legend.battle.logic
{
    public class NameDictionaryReader : GTXTStorage 
    {
        protected Dictionary<sbyte, List<string>> tableDic = new Dictionary<sbyte, List<string>>();

        protected static NameDictionaryReader instance = new NameDictionaryReader();
        public static NameDictionaryReader GetInstance()
        {
            return instance;
        }
        public override void TxtComplete(List<GTXT> dataList)
        {
            foreach (GTXT data in dataList)
            {
                TXTFactory.TXTname_dictionary table = (TXTFactory.TXTname_dictionary)data;
                // The first row of each type creates its list. Later rows of that type append in
                // row order, and repeated words are kept.
                if (!tableDic.ContainsKey(table.type))
                {
                    tableDic.Add(table.type, new List<string>());
                }
                tableDic[table.type].Add(table.word);
            }
        }

        /// <summary>
        /// 获取key为type，value为单词数组的表
        /// </summary>
        public Dictionary<sbyte, List<string>> GetTableDic()
        {
            // The returned dictionary and its lists are the stored ones, not copies, so edits
            // change what later callers see.
            return tableDic;
        }
    }
}
