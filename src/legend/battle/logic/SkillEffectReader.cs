/*
 * Loads TXTskilleffect rows keyed by character id and skill id packed into one long, and looks a
 * row up by that pair.
 */
using System.Collections.Generic;
using g.txt;
using g;

namespace legend.battle.logic
{
    public class SkillEffectReader : GTXTStorage 
    {
        protected Dictionary<long, TXTFactory.TXTskilleffect> tableDic = new Dictionary<long, TXTFactory.TXTskilleffect>();

        protected static SkillEffectReader instance = new SkillEffectReader();
        public static SkillEffectReader GetInstance()
        {
            return instance;
        }
        /// <summary>
        /// Packs as charID * 100000000 + skillID, so character 3 with skill 25 gives 300000025.
        /// </summary>
        protected long GetKey(int charID, int skillID)
        {
            return charID * 100000000 + skillID;
        }
        public override void TxtComplete(List<GTXT> dataList)
        {
            foreach (GTXT data in dataList)
            {
                TXTFactory.TXTskilleffect table = (TXTFactory.TXTskilleffect)data;
                // Add throws if two rows share the same character and skill pair.
                tableDic.Add(GetKey(table.character_id, table.skill_id), table);
            }
        }

        /// <summary>
        /// Returns null when the pair was never loaded.
        /// </summary>
        public TXTFactory.TXTskilleffect GetTable(int charID, int skillID)
        {
            long key = GetKey(charID,skillID);
            if (tableDic.ContainsKey(key))
            {
                return tableDic[key];
            }
            return null;
        }
    }


}
