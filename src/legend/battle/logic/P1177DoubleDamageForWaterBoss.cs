/*
 * On creation, this marks each living character of type FiendBossWater on the creator's team.
 * While the creator lives, a marked boss's slot-0 skill gets its damage raised by buffRangeValue
 * percent. The shared ref counter limit means the bonus is applied at most once per calculation.
 */
using legend.battle.logic;
using static g.txt.TXTFactory;
using System.Collections.Generic;

namespace legend.battle.logic {
    public class P1177DoubleDamageForWaterBoss : Buff {
        public P1177DoubleDamageForWaterBoss() : base() {

        }        
        
        public override void SetTriggerType() {
            this.triggerType = BuffTriggerType.NoTrigger;
        }

        public override void DoWhenCreated(CharacterResult cr, ActionResult ar, Turn turn) {
            base.DoWhenCreated(cr, ar, turn);
            this.CreateAndSendSimpleDoBuffResult(ar, turn, cr);
            List<Character> list = battleManager.GetCharacterList();
            foreach(Character cha in list) {
                if(cha.IsDead)
                    continue;
                if(cha.cType != CharacterType.FiendBossWater)
                    continue;
                if(cha.IsSameTeam(buffCreator)) {
                    CreateBuffSignDataOn(cha);
                    cha.DoAttributeChangeByBuff();
                }
            }
        }

        public override void DoBuffSignDataDamageMultiplierAsAttacker(CharacterAttribute attackerAttr, CharacterAttribute defenderAttr, ActionResult ar, BuffSignData data, CharacterResult cr, ref int limit) {
            if(!this.buffCreator.IsDead) {
                Character t = battleManager.GetCharacter(ar.characterID);
                // limit is passed by ref and shared across the multipliers of one calculation. If
                // something has already raised it, this bonus is skipped; applying this bonus
                // raises it, so later multipliers skip.
                if(limit > 0) {
                    return;
                }
                // The action's skill is compared with the acting character's slot-0 skill, looked
                // up with its mirroring state; any other skill gets no bonus.
                if (ar.skill.skillTable.id == t.GetSkillBySlot(0, t.isMirroring).skillTable.id) {
                    limit++;
                    // This scales the current damage, which already includes earlier modifiers:
                    // damage 1200 with buffRangeValue 100 becomes 2400.
                    attackerAttr.aaData.damage += attackerAttr.aaData.damage * (fix64)((long)this.buffRangeValue) / (fix64)100L;
                }
            }
        }
    }
}
