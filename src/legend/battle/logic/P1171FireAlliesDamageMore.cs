/*
 * Fire team aura: on creation it marks each living fire character on the creator's team with sign
 * data. Each marked ally then deals extra damage while the creator lives.
 */
using legend.battle.logic;
using static g.txt.TXTFactory;
using System.Collections.Generic;

namespace legend.battle.logic {
    public class P1171FireAlliesDamageMore : Buff {
        public P1171FireAlliesDamageMore() : base() {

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
                if (cha.cAttribute.Element != CharacterElement.FIRE)
                    continue;
                // Only characters that are alive and fire at the moment of creation are marked;
                // nothing here picks up allies added later.
                if(cha.IsSameTeam(buffCreator)) {
                    CreateBuffSignDataOn(cha);
                }
            }
        }

        public override void DoBuffSignDataDamageAttributeBuffAsAttacker(CharacterAttribute attackerAttr, CharacterAttribute defenderAttr, ActionResult ar, BuffSignData data, CharacterResult cr) {
            // The creator's death is checked on every damage calculation instead of removing the
            // marks, so the bonus stops as soon as the creator dies. The bonus is data.data
            // percent of damageBase: damageBase 1000 with data 20 adds 200.
            if(!this.buffCreator.IsDead) 
                attackerAttr.aaData.damage += attackerAttr.aaData.damageBase*(fix64)(long)data.data/(fix64)100.0f;
        }        
    }
}
