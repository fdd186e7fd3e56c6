/*
 * Keeps dungeon level rows in one shared instance, indexed by a key built from level and id.
 * TxtComplete must fill the table before GetTable or GetFirstTable return anything other than
 * null.
 */
namespace legend.battle.logic
{
    using System.Collections.Generic;
    using g.txt;
    using TXTFactory = global::g.txt.TXTFactory;

    public class DungeonLevelReader : GTXTStorage
    {
        protected Dictionary<int, TXTFactory.TXTdungeonlevel> tableDic = new Dictionary<int, TXTFactory.TXTdungeonlevel>();

        protected static DungeonLevelReader instance = new DungeonLevelReader();
        public static DungeonLevelReader GetInstance()
        {
            return instance;
        }

        /// <summary>
        /// Example: lv 2 and id 5 give 20005. Ids of 10000 or more collide with keys of higher
        /// levels.
        /// </summary>
        protected int GetKey(int lv, int id)
        {
            return lv * 10000 + id;
        }

        public override void TxtComplete(List<GTXT> dataList)
        {
            foreach (var o in dataList)
            {
                var tableElement = (TXTFactory.TXTdungeonlevel)o;
                // A repeated level and id pair makes Add throw.
                tableDic.Add(GetKey(tableElement.dungeon_lv, tableElement.id), tableElement);
            }
        }

        public TXTFactory.TXTdungeonlevel GetTable(int dungeonLv, int id)
        {
            // Returns null for a missing pair.
            return tableDic.ContainsKey(GetKey(dungeonLv, id)) ? tableDic[GetKey(dungeonLv, id)] : null;
        }

        public int GetTableSize()
        {
            return tableDic.Count;
        }

        public Dictionary<int, TXTFactory.TXTdungeonlevel> GetTableDic()
        {
            return tableDic;
        }

        public TXTFactory.TXTdungeonlevel GetFirstTable()
        {
            var n = 0;
            TXTFactory.TXTdungeonlevel event1 = null;
            foreach (var pair in tableDic)
            {
                event1 = pair.Value;
                n++;
                // Always true after the first pass, so only the first enumerated entry is taken;
                // null when empty.
                if (n > 0)
                {
                    break;
                }
            }
            return event1;
        }
    }
}
