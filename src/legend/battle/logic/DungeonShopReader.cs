/*
 * Keeps shop rows in one shared instance, indexed directly by row id. GetTableDic exposes the live
 * dictionary rather than a copy.
 */
namespace legend.battle.logic
{
    using System.Collections.Generic;
    using g.txt;
    using TXTFactory = global::g.txt.TXTFactory;

    public class DungeonShopReader : GTXTStorage
    {
        protected Dictionary<int, TXTFactory.TXTdungeonshop> tableDic = new Dictionary<int, TXTFactory.TXTdungeonshop>();

        protected static DungeonShopReader instance = new DungeonShopReader();
        public static DungeonShopReader GetInstance()
        {
            return instance;
        }

        /// <summary>
        /// Identity key, used by both loading and lookup so that the two agree.
        /// </summary>
        protected int GetKey(int levelDailyID)
        {
            return levelDailyID;
        }

        public override void TxtComplete(List<GTXT> dataList)
        {
            foreach (var o in dataList)
            {
                var tableElement = (TXTFactory.TXTdungeonshop)o;
                // Add throws if two rows share an id.
                tableDic.Add(GetKey(tableElement.id), tableElement);
            }
        }

        public TXTFactory.TXTdungeonshop GetTable(int id)
        {
            // An id with no row throws KeyNotFoundException.
            return tableDic[GetKey(id)];
        }

        public int GetTableSize()
        {
            return tableDic.Count;
        }

        public Dictionary<int, TXTFactory.TXTdungeonshop> GetTableDic()
        {
            // Callers that modify this dictionary change what GetTable returns.
            return tableDic;
        }
    }
}
