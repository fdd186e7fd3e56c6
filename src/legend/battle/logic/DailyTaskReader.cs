/*
 * Singleton that indexes daily-task rows twice, by id and by line then sequence, so callers can
 * fetch a single task or walk the tasks of one line. TxtComplete fills both maps in the same pass,
 * and the lookups see only the rows loaded by then.
 */
using System.Collections.Generic;
using g.txt;
using static g.txt.TXTFactory;

namespace legend.battle.logic
{
    public class DailyTaskReader : GTXTStorage
    {
        protected Dictionary<int, TXTdaily_task> tableDic1 = new Dictionary<int, TXTdaily_task>();
        /// <summary>
        /// Maps line to an inner map from sequence to row; the inner map for a line is created when
        /// that line's first row arrives.
        /// </summary>
        protected Dictionary<int, Dictionary<int, TXTdaily_task>> tableDic2 = new Dictionary<int, Dictionary<int, TXTdaily_task>>();

        public DailyTaskReader() : base()
        {
        }
		

        protected static DailyTaskReader instance = new DailyTaskReader(); 

        public static DailyTaskReader GetInstance() {
            return instance;
        }

        public override void TxtComplete(List<GTXT> dataList)
        {
            for (int i = 0; i < dataList.Count; i++)
            {
                GTXT gtxt =  dataList[i];
                TXTdaily_task table = gtxt as TXTdaily_task;
                tableDic1.Add(table.id, table);
                if (!tableDic2.ContainsKey((int)table.line))
                {
                    tableDic2.Add((int)table.line, new Dictionary<int, TXTdaily_task>());
                }
                // A repeated sequence within one line makes this Add throw, just as a repeated id
                // makes the Add on tableDic1 throw.
                tableDic2[(int)table.line].Add((int)table.sequence, table);
            }
        }

        public TXTdaily_task GetTable(int id) {
            if (tableDic1.ContainsKey(id))
            {
                return tableDic1[id];
            }
            return null;
        }

        /// <summary>
        /// Returns the sequence-1 row of a line, or null for an unknown line; a known line with no
        /// sequence 1 throws KeyNotFoundException.
        /// </summary>
        public TXTdaily_task GetTableOfSequence1(int line)
        {
            if (tableDic2.ContainsKey(line))
            {
                return tableDic2[line][1];
            }
            return null;
        }

        /// <summary>
        /// Collects one sequence-1 row per line in the dictionary's enumeration order; any line
        /// without sequence 1 makes this throw.
        /// </summary>
        public List<TXTdaily_task> GetListOfSequence1()
        {
            List<TXTdaily_task> list = new List<TXTdaily_task>();
            foreach (KeyValuePair<int, Dictionary<int, TXTdaily_task>> keyValuePair in tableDic2)
            {
                list.Add(keyValuePair.Value[1]);
            }
            return list;
        }
        
        /// <summary>
        /// 是否體力類型的任務
        /// </summary>
        /// <param name="typeId"></param>
        /// <returns></returns>
        public bool IsEnergyTask(int typeId)
        {
            // Only typeId 8 returns true.
            return typeId == 8;
        }

        /// <summary>
        /// Returns a struct enumerator over one line's sequence-to-row map, so the caller must call
        /// MoveNext before reading Current.
        /// </summary>
        public Dictionary<int, TXTdaily_task>.Enumerator GetTableOfSequence(int line)
        {
            if (tableDic2.ContainsKey(line))
            {
                return tableDic2[line].GetEnumerator();
            }
            // For an unknown line the result is an enumerator over an empty dictionary.
            return new Dictionary<int, TXTdaily_task>().GetEnumerator();
        }
    }
}
