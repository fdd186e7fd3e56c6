/*
 * Keeps every dungeon level event row in one shared instance, indexed by a key built from the
 * row's dungeon level and id, and looks rows up by that pair. TxtComplete fills the dictionary
 * from the loaded rows. Until it runs, GetTable, GetFirstTable and GetLastTable all return null
 * and GetTableSize returns 0.
 */
namespace legend.battle.logic
{
    using System.Collections.Generic;
    using g.txt;
    using TXTFactory = global::g.txt.TXTFactory;

    public class DungeonEventLevelReader : GTXTStorage
    {
        protected Dictionary<int, TXTFactory.TXTdungeonlevel_event> tableDic = new Dictionary<int, TXTFactory.TXTdungeonlevel_event>();

        protected static DungeonEventLevelReader instance = new DungeonEventLevelReader();
        public static DungeonEventLevelReader GetInstance()
        {
            return instance;
        }

        /// <summary>
        /// Packs the two numbers into one int. For example, lv 3 and id 12 give 30012. An id of
        /// 10000 or more lands on keys of the next level, so the pair is unique only while ids stay
        /// below 10000.
        /// </summary>
        protected int GetKey(int lv, int id)
        {
            return lv * 10000 + id;
        }

        public override void TxtComplete(List<GTXT> dataList)
        {
            foreach (var o in dataList)
            {
                var tableElement = (TXTFactory.TXTdungeonlevel_event)o;
                // Dictionary.Add throws when two rows produce the same composite key.
                tableDic.Add(GetKey(tableElement.dungeon_lv, tableElement.id), tableElement);
            }
        }

        public TXTFactory.TXTdungeonlevel_event GetTable(int dungeonLv, int id)
        {
            // Returns null for an unknown pair rather than throwing.
            return tableDic.ContainsKey(GetKey(dungeonLv, id)) ? tableDic[GetKey(dungeonLv, id)] : null;
        }

        public int GetTableSize()
        {
            return tableDic.Count;
        }

        public Dictionary<int, TXTFactory.TXTdungeonlevel_event> GetTableDic()
        {
            return tableDic;
        }

        public TXTFactory.TXTdungeonlevel_event GetFirstTable()
        {
            var n = 0;
            TXTFactory.TXTdungeonlevel_event event1 = null;
            foreach (var pair in tableDic)
            {
                event1 = pair.Value;
                n++;
                // n is already 1 after the first pass, so the loop always stops after one entry.
                // The result is the first entry in the dictionary's enumeration order, or null
                // when the table is empty.
                if (n > 0)
                {
                    break;
                }
            }
            return event1;
        }

        public TXTFactory.TXTdungeonlevel_event GetLastTable()
        {
            TXTFactory.TXTdungeonlevel_event event1 = null;
            // Visits every entry and keeps the last one seen in enumeration order; null when
            // empty.
            foreach (var pair in tableDic)
            {
                event1 = pair.Value;
            }
            return event1;
        }
    }
}
