/*
 * Team talent aura. On creation, each living ally of the creator contributes according to its
 * character table type: Avg, Sup, Atk or Def. A contributor puts a sign data record, keyed by its
 * own PosID, on each living ally and notes that PosID in the list for its type. While both the
 * creator and the contributor live, the hooks grant these effects. Avg gives buffRangeValue
 * percent more base damage dealt. Sup cuts an attacker's damage by the same percent. Atk raises
 * critical rate and Def raises dodge rate. Allies of any other type add nothing.
 */
using System;
using legend.battle.logic;
using static g.txt.TXTFactory;
using System.Collections.Generic;

namespace legend.battle.logic {
    public class P1186AttributeUpByTeamTalent : Buff {
        /// <summary>
        /// These lists hold the PosIDs of contributors and are filled only in DoWhenCreated. A
        /// PosID is added once per ally it marks, and the hooks test only whether it is present.
        /// </summary>
        protected List<int> avgList = new List<int>();
        protected List<int> supList = new List<int>();
        protected List<int> atkList = new List<int>();
        protected List<int> defList = new List<int>();
        public P1186AttributeUpByTeamTalent() : base() {
            
        }

        public override void SetTriggerType() {
            this.triggerType = BuffTriggerType.NoTrigger;
        }

        public override void DoWhenCreated(CharacterResult cr, ActionResult ar, Turn turn) {
            List<Character> charList = battleManager.GetCharacterList();
            foreach(Character c in charList) {
                if(c.IsSameTeam(this.buffCreator)) {
                    if(c.IsDead)
                        continue;
                    // The type comes from the character table entry for c.cType, cast to
                    // ConstantCharacterAbilityType.
                    TXTcharacter tc = CharacterReader.GetInstance().GetTable((int)c.cType);
                    ConstantCharacterAbilityType CAType = (ConstantCharacterAbilityType)(tc.type);
                    if(CAType == ConstantCharacterAbilityType.Avg) {
                        foreach(Character chara in charList) {
                            if(chara.IsDead)
                                continue;
                            if(chara.IsSameTeam(this.buffCreator)) {
                                // Records are keyed by the contributor's PosID, so one ally can
                                // carry several records, one per contributor.
                                BuffSignData bsd = this.CreateBuffSignDataOn(chara, c.PosID);
                                avgList.Add(c.PosID);
                            }
                        }
                    }
                    else if(CAType == ConstantCharacterAbilityType.Sup) {
                        foreach(Character chara in charList) {
                            if(chara.IsDead)
                                continue;
                            if(chara.IsSameTeam(this.buffCreator)) {
                                BuffSignData bsd = this.CreateBuffSignDataOn(chara, c.PosID);
                                supList.Add(c.PosID);
                            }
                        }
                    }
                    else if(CAType == ConstantCharacterAbilityType.Atk) {
                        foreach(Character chara in charList) {
                            if(chara.IsDead)
                                continue;
                            if(chara.IsSameTeam(this.buffCreator)) {
                                BuffSignData bsd = this.CreateBuffSignDataOn(chara, c.PosID);
                                atkList.Add(c.PosID);
                                // Atk and Def bonuses act through attributes, so each marked ally
                                // recomputes them right away. Avg and Sup act when damage is
                                // calculated and call no recompute.
                                chara.DoAttributeChangeByBuff();
                            }
                        }                      
                    }
                    else if(CAType == ConstantCharacterAbilityType.Def) {
                        foreach(Character chara in charList) {
                            if(chara.IsDead)
                                continue;
                            if(chara.IsSameTeam(this.buffCreator)) {
                                BuffSignData bsd = this.CreateBuffSignDataOn(chara, c.PosID);
                                defList.Add(c.PosID);  
                                chara.DoAttributeChangeByBuff();
                            }
                        }                      
                    }
                   
                }
            }
            // One display result is sent after all contributors are processed.
            this.CreateAndSendSimpleDoBuffResult(ar, turn, cr);
        }

        public override void DoBuffSignDataDamageAttributeBuffAsAttacker(CharacterAttribute attackerAttr, CharacterAttribute defenderAttr, ActionResult ar, BuffSignData data, CharacterResult cr) {
            if(this.buffCreator.IsDead)
                return;
            // data.posID names the contributor. If that contributor is dead, its share is dropped
            // even while the creator lives.
            Character c = battleManager.GetCharacter(data.posID);
            if(c.IsDead)
                return;
            // Only records from Avg contributors raise damage: damageBase 1000 with buffRangeValue
            // 10 adds 100.
            if(!avgList.Contains(data.posID))
                return;
            attackerAttr.aaData.damage += attackerAttr.aaData.damageBase*(fix64)(long)this.buffRangeValue/(fix64)100.0f;
        }

        public override void DoBuffSignDataDamageAttributeBuffAsDefender(CharacterAttribute attackerAttr, CharacterAttribute defenderAttr, ActionResult ar, BuffSignData data, Turn turn, fix64 sumLimit) {
            if(this.buffCreator.IsDead)
                return;
            Character c = battleManager.GetCharacter(data.posID);
            if(c.IsDead)
                return;
            // Only records from Sup contributors apply; they lower the attacker's computed damage
            // against the marked ally by buffRangeValue percent of base damage.
            if(!supList.Contains(data.posID))
                return;
            attackerAttr.aaData.damage -= attackerAttr.aaData.damageBase*(fix64)(long)this.buffRangeValue/(fix64)100.0f;
        }
        
        public override void DoBuffSignDataAttributeForAlly(Character ally, BuffSignData buffSignData) {
            if(this.buffCreator.IsDead)
                return;
            Character t = battleManager.GetCharacter(buffSignData.posID);
            if(t.IsDead)
                return;
            // For each record, an Atk contributor adds buffRangeValue as a flat amount to critical
            // rate, and a Def contributor adds it to dodge rate.
            if(atkList.Contains(buffSignData.posID))
                ally.cAttribute.value[CharAttrType.CriticalRatePlus] += this.buffRangeValue;
            if(defList.Contains(buffSignData.posID))
                ally.cAttribute.value[CharAttrType.DodgeRatePlus] += this.buffRangeValue;
            
        }

        
    }
}
