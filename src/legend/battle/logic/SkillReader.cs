/*
 * Loads TXTskill rows keyed by skill id and level packed into one long, and returns the row for an
 * id and level pair.
 */
using System.Collections.Generic;
using g.txt;
using g;

namespace legend.battle.logic
{
    /// <summary>
    /// 武将技能配置类
    /// </summary>
    public class SkillReader : GTXTStorage 
    {
        protected Dictionary<long, TXTFactory.TXTskill> tableDic = new Dictionary<long, TXTFactory.TXTskill>();
        
        protected static SkillReader instance = new SkillReader();
        public static SkillReader GetInstance()
        {
            return instance;
        }
        /// <summary>
        /// Packs as Id * 10000 + Lv, so skill 5 at level 3 gives 50003.
        /// </summary>
        private long GetKey(int Id, int Lv)
        {
            return Id * 10000 + Lv;
        }
        public override void TxtComplete(List<GTXT> dataList)
        {
            foreach (GTXT data in dataList)
            {
                TXTFactory.TXTskill table = (TXTFactory.TXTskill)data;
                // Add throws if two rows pack to the same key.
                tableDic.Add(GetKey(table.id, table.lv), table);
            }
        }

        /// <summary>
        /// Returns null when no row exists for the pair.
        /// </summary>
        public TXTFactory.TXTskill GetTable(int id, int lv)
        {
            long key = GetKey(id, lv);
            if (tableDic.ContainsKey(GetKey(id, lv)))
            {
                return tableDic[GetKey(id, lv)];
            }
            return null;
        }
    }
}
