/*
 * Keeps points-battle rows in one shared instance, indexed by a key built from type and param.
 * TxtComplete fills the table and GetTable reads it.
 */
namespace legend.battle.logic
{
    using System.Collections.Generic;
    using g.txt;
    using TXTFactory = global::g.txt.TXTFactory;

    public class DungeonPointsBattleReader : GTXTStorage
    {
        protected Dictionary<int, TXTFactory.TXTdungeonpointsbattle> tableDic = new Dictionary<int, TXTFactory.TXTdungeonpointsbattle>();

        protected static DungeonPointsBattleReader instance = new DungeonPointsBattleReader();
        public static DungeonPointsBattleReader GetInstance()
        {
            return instance;
        }

        /// <summary>
        /// Public, so callers can build the same key. Example: type 4 and param 7 give 40007. A
        /// param of 10000 or more overlaps the next type's keys.
        /// </summary>
        public int GetKey(int type, int param)
        {
            return type * 10000 + param;
        }

        public override void TxtComplete(List<GTXT> dataList)
        {
            foreach (var o in dataList)
            {
                var tableElement = (TXTFactory.TXTdungeonpointsbattle)o;
                tableDic.Add(GetKey(tableElement.type, tableElement.param), tableElement);
            }
        }

        public TXTFactory.TXTdungeonpointsbattle GetTable(int type, int param)
        {
            // The indexer throws KeyNotFoundException when the pair has no row.
            return tableDic[GetKey(type, param)];
        }
    }
}
