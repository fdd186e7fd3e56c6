/*
 * Loads TXTlevelinfinity rows into a static singleton's dictionary keyed by row id. It answers
 * lookups by id, by position in enumeration order, and by sequence plus type. Every query reads
 * that one dictionary, so results only mean something after TxtComplete has filled it.
 */
using System.Collections.Generic;
using g.txt;
using g;

namespace legend.battle.logic
{
    /// <summary>
    /// 无限画廊信息读取类
    /// </summary>
    public class LevelInfinityReader : GTXTStorage 
    {
        protected Dictionary<int, TXTFactory.TXTlevelinfinity> tableDic = new Dictionary<int, TXTFactory.TXTlevelinfinity>();

        protected static LevelInfinityReader instance = new LevelInfinityReader();
        public static LevelInfinityReader GetInstance()
        {
            return instance;
        }
        /// <summary>
        /// The key is the id itself, so TxtComplete and GetTable use the same key.
        /// </summary>
        protected int GetKey(int levelDailyID)
        {
            return levelDailyID;
        }
        public override void TxtComplete(List<GTXT> dataList)
        {
            foreach (GTXT data in dataList)
            {
                TXTFactory.TXTlevelinfinity table = (TXTFactory.TXTlevelinfinity)data;
                // Add throws on a duplicate id, so a repeated id, or a second TxtComplete with the
                // same rows, fails here.
                tableDic.Add(GetKey(table.id), table);
            }
        }

        public TXTFactory.TXTlevelinfinity GetTable(int ID)
        {
            // The indexer throws KeyNotFoundException for an unknown id instead of returning null.
            return tableDic[GetKey(ID)];
        }

        public int GetTableSize()
        {
            return tableDic.Count;
        }

        public Dictionary<int, TXTFactory.TXTlevelinfinity> GetTableDic()
        {
            // Returns the live dictionary, so caller changes are seen by every other method.
            return tableDic;
        }

        /// <summary>
        /// Counts through the dictionary's enumeration order. A negative index, or one at or beyond
        /// the count, yields the pair (-1, null).
        /// </summary>
        public KeyValuePair<int, TXTFactory.TXTlevelinfinity> GetTableByIndex(int index)
        {
            int tempIndex = 0;
            foreach (KeyValuePair<int, TXTFactory.TXTlevelinfinity> kvp in tableDic)
            {
                if (index == tempIndex)
                {
                    return kvp;
                }
                tempIndex++;
            }
            return new KeyValuePair<int, TXTFactory.TXTlevelinfinity>(-1,null);
        }

        /// <summary>
        /// Inverse of GetTableByIndex under the same enumeration order; returns -1 when the key is
        /// absent.
        /// </summary>
        public int GetIndexByKey(int key)
        {
            int tempIndex = 0;
            foreach (KeyValuePair<int, TXTFactory.TXTlevelinfinity> kvp in tableDic)
            {
                if (kvp.Key == key)
                {
                    return tempIndex;
                }
                tempIndex++;
            }
            return -1;
        }

        /// <summary>
        /// A linear scan that returns the first row matching both type and sequence, or null.
        /// </summary>
        public TXTFactory.TXTlevelinfinity GetTableBySeqAndType(int seq,int type)
        {
            foreach (KeyValuePair<int, TXTFactory.TXTlevelinfinity> kvp in tableDic)
            {
                if (kvp.Value.type==type)
                {
                    if (kvp.Value.sequence==seq)
                    {
                        return kvp.Value;
                    }    
                }
            }
            return null;
        }

        /// <summary>
        /// Finds the largest positive sequence among rows of type 1, then fetches that row through
        /// GetTableBySeqAndType. Type-1 sequences 1, 2 and 5 give 5. With no type-1 sequence above
        /// 0 the result is null.
        /// </summary>
        public TXTFactory.TXTlevelinfinity GetLastTable()
        {
            int tempindex = 0;
            foreach (KeyValuePair<int, TXTFactory.TXTlevelinfinity> kvp in tableDic)
            {
                if (kvp.Value.type!=1)
                {
                    continue;
                }
                if (kvp.Value.sequence>tempindex)
                {
                    tempindex = kvp.Value.sequence;
                }
            }

            if (tempindex==0)
            {
                return null;
            }
            else
            {
                return GetTableBySeqAndType(tempindex, 1);
            }
            
        }
    }
}
