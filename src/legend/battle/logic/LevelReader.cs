/*
 * Loads TXTlevel rows into a singleton dictionary keyed by level id. It answers lookups by id,
 * gives first-row access, and searches for levels whose drop icons include a given item.
 */
using System.Collections.Generic;
using g.txt;
using g;

namespace legend.battle.logic
{
    /// <summary>
    /// 关卡信息读取类
    /// </summary>
    public class LevelReader : GTXTStorage 
    {
        protected Dictionary<int, TXTFactory.TXTlevel> tableDic = new Dictionary<int, TXTFactory.TXTlevel>();

        protected static LevelReader instance = new LevelReader();
        public static LevelReader GetInstance()
        {
            return instance;
        }
        /// <summary>
        /// Only levelID forms the key and difficulty is not used. Rows therefore need distinct ids
        /// whatever their difficulty, or the Add in TxtComplete throws.
        /// </summary>
        protected int GetKey(int levelID, int difficulty)
        {
            return levelID;
        }
        public override void TxtComplete(List<GTXT> dataList)
        {
            foreach (GTXT data in dataList)
            {
                TXTFactory.TXTlevel table = (TXTFactory.TXTlevel)data;
                tableDic.Add(GetKey(table.id, table.difficulty), table);
            }
        }

        /// <summary>
        /// Returns null for an unknown id, unlike the two-argument overload, which throws
        /// KeyNotFoundException.
        /// </summary>
        public TXTFactory.TXTlevel GetTable(int levelID)
        {
            if (tableDic.ContainsKey(levelID))
            {
                return tableDic[levelID];
            }
            return null;
        }

        public TXTFactory.TXTlevel GetTable(int levelID,int difficulty)
        {
            return tableDic[GetKey(levelID, difficulty)];
        }

        public Dictionary<int, TXTFactory.TXTlevel> GetTableDic()
        {
            return tableDic;
        }

        /// <summary>
        /// Returns the first row in the dictionary's enumeration order, or null when nothing is
        /// loaded.
        /// </summary>
        public TXTFactory.TXTlevel GetFirstTable()
        {
            foreach(KeyValuePair<int,TXTFactory.TXTlevel> kp in tableDic){
                return kp.Value;
            }
            return null;
        }
        /// <summary>
        /// Compares all four drop icon fields with itemId. A level that matches in several fields
        /// is still added once, and the result is an empty list, not null, when nothing matches.
        /// </summary>
        public List<TXTFactory.TXTlevel> GetLevelListContainsItem(int itemId)
        {
            List<TXTFactory.TXTlevel> ls = new List<TXTFactory.TXTlevel>();
            foreach (KeyValuePair<int, TXTFactory.TXTlevel> kp in tableDic)
            {
                TXTFactory.TXTlevel table = kp.Value;
                if (table.drop_icon1 == itemId || table.drop_icon2 == itemId || table.drop_icon3 == itemId || table.drop_icon4 == itemId){
                    ls.Add(table);
                }
            }
            return ls;
        }
    }
}
