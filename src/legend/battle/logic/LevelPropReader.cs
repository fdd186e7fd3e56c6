/*
 * Loads TXTlevelprop rows into a singleton dictionary keyed by row id and hands out single rows,
 * the row count, or the dictionary itself.
 */
using System.Collections.Generic;
using g.txt;
using g;

namespace legend.battle.logic
{
    /// <summary>
    /// 关卡信息读取类
    /// </summary>
    public class LevelPropReader : GTXTStorage 
    {
        protected Dictionary<int, TXTFactory.TXTlevelprop> tableDic = new Dictionary<int, TXTFactory.TXTlevelprop>();

        protected static LevelPropReader instance = new LevelPropReader();
        public static LevelPropReader GetInstance()
        {
            return instance;
        }
        protected int GetKey(int levelDailyID)
        {
            return levelDailyID;
        }
        public override void TxtComplete(List<GTXT> dataList)
        {
            foreach (GTXT data in dataList)
            {
                TXTFactory.TXTlevelprop table = (TXTFactory.TXTlevelprop)data;
                // GetKey returns the id unchanged, and Add throws on a duplicate id.
                tableDic.Add(GetKey(table.id), table);
            }
        }

        public TXTFactory.TXTlevelprop GetTable(int levelDailyID)
        {
            // Throws KeyNotFoundException for an id that was never loaded.
            return tableDic[GetKey(levelDailyID)];
        }

        public int GetTableSize()
        {
            return tableDic.Count;
        }

        public Dictionary<int, TXTFactory.TXTlevelprop> GetTableDic()
        {
            // The live dictionary is returned, so caller edits are seen by GetTable and
            // GetTableSize.
            return tableDic;
        }
    }
}
