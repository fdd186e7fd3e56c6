/*
 * Loads TXTpassivity rows into a singleton dictionary keyed by id and returns them one at a time.
 */
using System.Collections.Generic;
using g.txt;
using g;

namespace legend.battle.logic
{
    public class PassivityReader : GTXTStorage 
    {
        protected Dictionary<int, TXTFactory.TXTpassivity> tableDic = new Dictionary<int, TXTFactory.TXTpassivity>();
        
        protected static PassivityReader instance = new PassivityReader();
        public static PassivityReader GetInstance()
        {
            return instance;
        }
        public override void TxtComplete(List<GTXT> dataList)
        {
            foreach (GTXT data in dataList)
            {
                TXTFactory.TXTpassivity table = (TXTFactory.TXTpassivity)data;
                // Add throws if two rows share an id.
                tableDic.Add(table.id, table);
            }
        }

        /// <summary>
        /// Returns null for an id that was not loaded, so callers must check the result before
        /// using it.
        /// </summary>
        public TXTFactory.TXTpassivity GetTable(int id)
        {
            if (tableDic.ContainsKey(id))
            {
                return tableDic[id];
            }
            return null;
        }
    }


}
