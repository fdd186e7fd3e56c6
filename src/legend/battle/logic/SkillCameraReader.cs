/*
 * Loads TXTskill_camera rows keyed by skill id and sequence number combined into one long. It
 * returns either a single step or the consecutive run of steps for a skill.
 */
using System.Collections.Generic;
using g.txt;
using g;

namespace legend.battle.logic
{
    /// <summary>
    /// 武将技能配置类
    /// </summary>
    public class SkillCameraReader : GTXTStorage 
    {
        protected Dictionary<long, TXTFactory.TXTskill_camera> tableDic = new Dictionary<long, TXTFactory.TXTskill_camera>();
        
        protected static SkillCameraReader instance = new SkillCameraReader();
        public static SkillCameraReader GetInstance()
        {
            return instance;
        }
        /// <summary>
        /// Computes skillID * 1000000 + seqID in int arithmetic, then widens it to long. Skill 12,
        /// seq 2 gives 12000002.
        /// </summary>
        protected long GetKey(int seqID, int skillID)
        {
            return skillID * 1000000 + seqID;
        }
        public override void TxtComplete(List<GTXT> dataList)
        {
            foreach (GTXT data in dataList)
            {
                TXTFactory.TXTskill_camera skillDesc = (TXTFactory.TXTskill_camera)data;
                // A row whose key is already present is skipped, so the first row for a skill and
                // sequence wins.
                if (!tableDic.ContainsKey(GetKey(skillDesc.seq, skillDesc.skill_id)))
                {
                    tableDic.Add(GetKey(skillDesc.seq, skillDesc.skill_id), skillDesc);
                }
            }
        }

        public TXTFactory.TXTskill_camera GetTable(int seqID, int skillID)
        {
            if (tableDic.ContainsKey(GetKey(seqID, skillID)))
            {
                return tableDic[GetKey(seqID, skillID)];
            }
            return null;
        }

        public List<TXTFactory.TXTskill_camera> GetTableListByID(int skillID)
        {
            List<TXTFactory.TXTskill_camera> list = new List<TXTFactory.TXTskill_camera>();
            // Collects sequences 1 to 3 in order and stops at the first gap. If seq 1 and 3 exist
            // but not 2, only seq 1 is returned, and a skill with no seq 1 gives an empty list.
            for (int i = 1; i < 4; i++)
            {
                if (tableDic.ContainsKey(GetKey(i, skillID)))
                {
                    list.Add(tableDic[GetKey(i, skillID)]);
                }
                else
                {
                    break;
                }
            }
            return list;
        }
    }
}
