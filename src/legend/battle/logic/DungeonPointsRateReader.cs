/*
 * Keeps points-rate rows in one shared instance, indexed by a key built from type and param.
 * TxtComplete fills the table and GetTable reads it.
 */
namespace legend.battle.logic
{
    using System.Collections.Generic;
    using g.txt;
    using TXTFactory = global::g.txt.TXTFactory;

    public class DungeonPointsRateReader : GTXTStorage
    {
        protected Dictionary<int, TXTFactory.TXTdungeonpointsrate> tableDic = new Dictionary<int, TXTFactory.TXTdungeonpointsrate>();

        protected static DungeonPointsRateReader instance = new DungeonPointsRateReader();
        public static DungeonPointsRateReader GetInstance()
        {
            return instance;
        }

        /// <summary>
        /// Example: type 2 and param 30 give 20030. A param of 10000 or more collides with the next
        /// type.
        /// </summary>
        public int GetKey(int type, int param)
        {
            return type * 10000 + param;
        }

        public override void TxtComplete(List<GTXT> dataList)
        {
            foreach (var o in dataList)
            {
                var tableElement = (TXTFactory.TXTdungeonpointsrate)o;
                // Add throws on a repeated type and param pair.
                tableDic.Add(GetKey(tableElement.type, tableElement.param), tableElement);
            }
        }

        public TXTFactory.TXTdungeonpointsrate GetTable(int type, int param)
        {
            // Throws KeyNotFoundException for a pair with no row.
            return tableDic[GetKey(type, param)];
        }
    }
}
