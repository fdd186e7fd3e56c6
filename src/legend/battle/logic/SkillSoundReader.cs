/*
 * Loads TXTskill_list rows keyed by their string id and builds the string keys that buffs are
 * looked up by. GetBuffEffectKey feeds GetAddBuffTable. The trigger and arrow builders return keys
 * for the caller to pass to GetTable.
 */
using System.Collections.Generic;
using g.txt;
using g;

namespace legend.battle.logic
{
    public class SkillSoundReader : GTXTStorage 
    {
        protected Dictionary<string, TXTFactory.TXTskill_list> tableDic = new Dictionary<string, TXTFactory.TXTskill_list>();

        protected static SkillSoundReader instance = new SkillSoundReader();
        public static SkillSoundReader GetInstance()
        {
            return instance;
        }

        public override void TxtComplete(List<GTXT> dataList)
        {
            foreach (GTXT data in dataList)
            {
                TXTFactory.TXTskill_list table = (TXTFactory.TXTskill_list)data;
                            
                tableDic.Add(table.id, table);
            }
        }

        public TXTFactory.TXTskill_list GetTable(string key)
        {
            if(tableDic.ContainsKey(key))
            {
                return tableDic[key];
            }
            return null;
        }

        /// <summary>
        /// Returns a row only when the buff's key exists and its effect is not the empty string;
        /// otherwise it returns null.
        /// </summary>
        public TXTFactory.TXTskill_list GetAddBuffTable(Buff buff)
        {
            string key = GetBuffEffectKey(buff);
            if (tableDic.ContainsKey(key) && tableDic[key].effect != string.Empty)
            {
                return tableDic[key];
            }
            return null;
        }

        /// <summary>
        /// The branches run in order, so a buff of type Other gets K before the passive and weapon
        /// checks, and a buff matching none gets no prefix. A passive buff with skillID 101 and
        /// buffID 7 gives P101B7.
        /// </summary>
        public string GetBuffEffectKey(Buff buff)
        {
            string key = string.Empty;

            if (buff.buffGeneratorType == BuffGeneratorType.Other)
            {
                key += "K";
            }
            else if (buff.IsPassiveSkillGenerate())
            {
                key += "P";
            }
            else if (buff.IsWeaponSkillGenerate())
            {
                key += "W";
            }

            return key + buff.skillID + "B" + buff.buffID;
        }

        /// <summary>
        /// Uses one part only: B with buffID for Other, or P or W with skillID for passive or
        /// weapon skills. It returns an empty string when no branch matches.
        /// </summary>
        public string GetTriggerBuffEffectkey(Buff buff)
        {
            string key = string.Empty;
            if (buff.buffGeneratorType == BuffGeneratorType.Other)
            {
                key += "B" + buff.buffID;
            }
            else if (buff.IsPassiveSkillGenerate())
            {
                key += "P" + buff.skillID;
            }
            else if (buff.IsWeaponSkillGenerate())
            {
                key += "W" + buff.skillID;
            }

            return key;
        }

        /// <summary>
        /// Builds K, skillID, B, buffID for type Other only; any other buff gets an empty string.
        /// </summary>
        public string GetBuffArrowEffectkey(Buff buff)
        {
            string key = string.Empty;
            if (buff.buffGeneratorType == BuffGeneratorType.Other)
            {
                key += "K" + buff.skillID + "B" + buff.buffID;
            }

            return key;
        }
    }
}
