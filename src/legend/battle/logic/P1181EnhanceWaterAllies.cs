/*
 * Water team aura with two effects, both of which stop once the creator dies. Marked living water
 * allies of the creator deal buffRangeValue percent more base damage. When a marked ally is
 * attacked, the attacker's damage drops by y percent of base damage.
 */
using legend.battle.logic;
using static g.txt.TXTFactory;
using System.Collections.Generic;

namespace legend.battle.logic {
    public class P1181EnhanceWaterAllies : Buff {
        public P1181EnhanceWaterAllies() : base() {

        }

        public override void SetTriggerType() {
            this.triggerType = BuffTriggerType.NoTrigger;
        }

        public override void DoWhenCreated(CharacterResult cr, ActionResult ar, Turn turn) {
            base.DoWhenCreated(cr, ar, turn);
            this.CreateAndSendSimpleDoBuffResult(ar, turn, cr);
            List<Character> list = battleManager.GetCharacterList();
            foreach (Character cha in list) {
                if (cha.IsDead)
                    continue;
                if (cha.cAttribute.Element != CharacterElement.WATER)
                    continue;
                // Marks are made only at creation, for allies that are alive and water at that
                // moment.
                if(cha.IsSameTeam(buffCreator)) {
                    CreateBuffSignDataOn(cha);
                }
            }
        }

        public override void DoBuffSignDataDamageAttributeBuffAsAttacker(CharacterAttribute attackerAttr, CharacterAttribute defenderAttr, ActionResult ar, BuffSignData data, CharacterResult cr) {
            // This uses the buff's own buffRangeValue, not the sign data's value: damageBase 800
            // with buffRangeValue 15 adds 120.
            if(!this.buffCreator.IsDead)
                attackerAttr.aaData.damage += attackerAttr.aaData.damageBase*(fix64)(long)this.buffRangeValue/(fix64)100.0f;
        }
        
		public override void DoBuffSignDataDamageAttributeBuffAsDefender(CharacterAttribute attackerAttr, CharacterAttribute defenderAttr, ActionResult ar, BuffSignData data, Turn turn, fix64 sumLimit) {
            if(!this.buffCreator.IsDead) {
                // This lowers the attacker's computed damage: damageBase 800 with y 10 removes 80.
                attackerAttr.aaData.damage -= attackerAttr.aaData.damageBase*(fix64)((long)this.y)/(fix64)100.0f;	
            }	
		}
    }
}
