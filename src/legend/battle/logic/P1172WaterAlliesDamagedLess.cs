/*
 * Water team aura: on creation it marks each living water character on the creator's team with
 * sign data. While the creator lives, anyone attacking a marked ally has their damage cut by a
 * share of base damage.
 */
using legend.battle.logic;
using static g.txt.TXTFactory;
using System.Collections.Generic;

namespace legend.battle.logic {
    public class P1172WaterAlliesDamagedLess : Buff {
        public P1172WaterAlliesDamagedLess() : base() {

        }
        
        public override void SetTriggerType() {
            this.triggerType = BuffTriggerType.NoTrigger;
            this.presentAddBuffWhenTurnStart = true;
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
                // Only characters that are alive and water at the moment of creation are marked.
                if(cha.IsSameTeam(buffCreator)) {
                    CreateBuffSignDataOn(cha);
                }
            }
        }

        public override void DoBuffSignDataDamageAttributeBuffAsDefender(CharacterAttribute attackerAttr, CharacterAttribute defenderAttr, ActionResult ar, BuffSignData data, Turn turn, fix64 sumLimit) {
            // This lowers the damage being computed on the attacker's data against the marked
            // ally: damageBase 500 with data 10 removes 50. Nothing is removed once the creator is
            // dead.
            if(!this.buffCreator.IsDead) {
                attackerAttr.aaData.damage -= attackerAttr.aaData.damageBase*(fix64)((long)data.data)/(fix64)100.0f;
            }
        }
        
    }
}
