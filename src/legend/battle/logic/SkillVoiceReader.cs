/*
 * Loads TXTvoice rows keyed by character id and skill id packed into one long, and returns the row
 * for a given pair.
 */
using System.Collections.Generic;
using g.txt;
using g;

namespace legend.battle.logic
{
    public class SkillVoiceReader : GTXTStorage 
    {
        protected Dictionary<long, TXTFactory.TXTvoice> tableDic = new Dictionary<long, TXTFactory.TXTvoice>();

        protected static SkillVoiceReader instance = new SkillVoiceReader();
        public static SkillVoiceReader GetInstance()
        {
            return instance;
        }
        /// <summary>
        /// Uses the same packing as SkillEffectReader, charID * 100000000 + skillID, so character 2
        /// with skill 40 gives 200000040.
        /// </summary>
        protected long GetKey(int charID, int skillID)
        {
            return charID * 100000000 + skillID;
        }
        public override void TxtComplete(List<GTXT> dataList)
        {
            foreach (GTXT data in dataList)
            {
                TXTFactory.TXTvoice table = (TXTFactory.TXTvoice)data;
                // Add throws on a repeated character and skill pair.
                tableDic.Add(GetKey(table.character_id, table.skill_id), table);
            }
        }

        /// <summary>
        /// Returns null for a pair that was never loaded.
        /// </summary>
        public TXTFactory.TXTvoice GetTable(int charID, int skillID)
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
