/*
 * Keeps dungeon trevi rows in one shared instance, indexed directly by row id, with strict lookup.
 * GetTableDic exposes the live dictionary rather than a copy.
 */
namespace legend.battle.logic
{
    using System.Collections.Generic;
    using g.txt;
    using TXTFactory = global::g.txt.TXTFactory;

    public class DungeonTreviReader : GTXTStorage
    {
        protected Dictionary<int, TXTFactory.TXTdungeontrevi> tableDic = new Dictionary<int, TXTFactory.TXTdungeontrevi>();

        protected static DungeonTreviReader instance = new DungeonTreviReader();
        public static DungeonTreviReader GetInstance()
        {
            return instance;
        }

        /// <summary>
        /// Identity key shared by loading and lookup.
        /// </summary>
        protected int GetKey(int levelDailyID)
        {
            return levelDailyID;
        }

        public override void TxtComplete(List<GTXT> dataList)
        {
            foreach (var o in dataList)
            {
                var tableElement = (TXTFactory.TXTdungeontrevi)o;
                // A duplicate id makes Add throw.
                tableDic.Add(GetKey(tableElement.id), tableElement);
            }
        }

        public TXTFactory.TXTdungeontrevi GetTable(int id)
        {
            // Unknown ids throw KeyNotFoundException.
            return tableDic[GetKey(id)];
        }

        public int GetTableSize()
        {
            return tableDic.Count;
        }

        public Dictionary<int, TXTFactory.TXTdungeontrevi> GetTableDic()
        {
            // Changes made through this reference affect every later GetTable.
            return tableDic;
        }
    }
}
