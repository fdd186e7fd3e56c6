/*
 * Loads TXTlevelsp rows into a singleton dictionary keyed by row id. Lookups by id and by the
 * type_config1 field return null on a miss.
 */
using System.Collections.Generic;
using g.txt;
using g;

namespace legend.battle.logic
{
    /// <summary>
    /// 关卡信息读取类
    /// </summary>
    public class LevelSpReader : GTXTStorage 
    {
        protected Dictionary<int, TXTFactory.TXTlevelsp> tableDic = new Dictionary<int, TXTFactory.TXTlevelsp>();

        protected static LevelSpReader instance = new LevelSpReader();
        public static LevelSpReader GetInstance()
        {
            return instance;
        }
        protected int GetKey(int levelID, int difficulty)
        {
            return levelID;
        }
        public override void TxtComplete(List<GTXT> dataList)
        {
            foreach (GTXT data in dataList)
            {
                TXTFactory.TXTlevelsp table = (TXTFactory.TXTlevelsp)data;
                // Rows are keyed straight by id, and Add throws on a repeated id.
                tableDic.Add(table.id, table);
            }
        }

        /// <summary>
        /// Returns null instead of throwing when the id is missing.
        /// </summary>
        public TXTFactory.TXTlevelsp GetTable(int levelID)
        {
            if (tableDic.ContainsKey(levelID))
            {
                return tableDic[levelID];
            }
            return null;
        }


        /// <summary>
        /// Scans in the dictionary's enumeration order and returns the first row whose type_config1
        /// equals the argument, or null. When several rows match, which one comes back depends on
        /// that order.
        /// </summary>
        public TXTFactory.TXTlevelsp GetFirstTableWithTypeConfig1(int type_config)
        {
            foreach (KeyValuePair<int, TXTFactory.TXTlevelsp> kp in tableDic)
            {
                if (kp.Value.type_config1 == type_config)
                {
                    return kp.Value;
                }
            }
            return null;
        }

        public Dictionary<int, TXTFactory.TXTlevelsp> GetTableDic()
        {
            return tableDic;
        }
    }
}
