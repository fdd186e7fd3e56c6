/*
 * Keeps shop event rows in one shared instance, indexed directly by row id. GetTableDic hands out
 * the live dictionary, so changes a caller makes show up in every later lookup.
 */
namespace legend.battle.logic
{
    using System.Collections.Generic;
    using g.txt;
    using TXTFactory = global::g.txt.TXTFactory;

    public class DungeonShopEventReader : GTXTStorage
    {
        protected Dictionary<int, TXTFactory.TXTdungeonshop_event> tableDic = new Dictionary<int, TXTFactory.TXTdungeonshop_event>();

        protected static DungeonShopEventReader instance = new DungeonShopEventReader();
        public static DungeonShopEventReader GetInstance()
        {
            return instance;
        }

        /// <summary>
        /// The key is the id unchanged; routing through this method keeps loading and lookup in
        /// step.
        /// </summary>
        protected int GetKey(int levelDailyID)
        {
            return levelDailyID;
        }

        public override void TxtComplete(List<GTXT> dataList)
        {
            foreach (var o in dataList)
            {
                var tableElement = (TXTFactory.TXTdungeonshop_event)o;
                // A repeated id makes Add throw.
                tableDic.Add(GetKey(tableElement.id), tableElement);
            }
        }

        public TXTFactory.TXTdungeonshop_event GetTable(int id)
        {
            // Throws KeyNotFoundException for an unknown id.
            return tableDic[GetKey(id)];
        }

        public int GetTableSize()
        {
            // Stays 0 until TxtComplete has run.
            return tableDic.Count;
        }

        public Dictionary<int, TXTFactory.TXTdungeonshop_event> GetTableDic()
        {
            return tableDic;
        }
    }
}
