/*
 * Loads TXTmakeup rows into a singleton dictionary keyed by id and offers lookup by id that
 * returns null on a miss, plus direct enumeration.
 */
using System.Collections.Generic;
using g.txt;
using g;

namespace legend.battle.logic
{
    public class MakeUpReader : GTXTStorage 
    {
        protected Dictionary<int, TXTFactory.TXTmakeup> tableDic = new Dictionary<int, TXTFactory.TXTmakeup>();

        protected static MakeUpReader instance = new MakeUpReader();
        public static MakeUpReader GetInstance()
        {
            return instance;
        }
        public override void TxtComplete(List<GTXT> dataList)
        {
            foreach (GTXT data in dataList)
            {
                TXTFactory.TXTmakeup table = (TXTFactory.TXTmakeup)data;
                // Add throws on a duplicate id.
                tableDic.Add(table.id, table);
            }
        }

        public TXTFactory.TXTmakeup GetTable(int id)
        {
            if (tableDic.ContainsKey(id))
            {
                return tableDic[id];
            }
            return null;
        }

        /// <summary>
        /// Hands back the dictionary's struct enumerator. Adding to the dictionary while it is in
        /// use makes the next MoveNext throw InvalidOperationException.
        /// </summary>
        public Dictionary<int, TXTFactory.TXTmakeup>.Enumerator GetEnumerator()
        {
            return tableDic.GetEnumerator();
        }


    }
}
