/*
 * Loads TXTskill_lvup rows keyed by skill_level and reports the point value stored for a level.
 */
using System.Collections.Generic;
using g.txt;
using g;

namespace legend.battle.logic
{
    /// <summary>
    /// 技能升级消耗点数配置
    /// </summary>
    public class SkillLvUpReader : GTXTStorage 
    {
        protected Dictionary<int, TXTFactory.TXTskill_lvup> tableDic = new Dictionary<int, TXTFactory.TXTskill_lvup>();
        
        protected static SkillLvUpReader instance = new SkillLvUpReader();
        public static SkillLvUpReader GetInstance()
        {
            return instance;
        }
        public override void TxtComplete(List<GTXT> dataList)
        {
            foreach (GTXT data in dataList)
            {
                TXTFactory.TXTskill_lvup table = (TXTFactory.TXTskill_lvup)data;
                // Add throws on a repeated skill_level.
                tableDic.Add(table.skill_level, table);
            }
        }

        /// <summary>
        /// Indexes directly, so a level with no row throws KeyNotFoundException instead of
        /// returning a default.
        /// </summary>
        public int GetLvUpPoint(int lv)
        {
            return tableDic[lv].point;
        }
    }
}
