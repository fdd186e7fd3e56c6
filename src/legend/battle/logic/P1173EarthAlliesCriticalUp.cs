/*
 * Earth team aura: on creation it marks each living earth character on the creator's team and
 * raises their critical rate by buffRangeValue while the creator lives.
 */
using legend.battle.logic;
using static g.txt.TXTFactory;
using System.Collections.Generic;

namespace legend.battle.logic {
    public class P1173EarthAlliesCriticalUp : Buff {
        public P1173EarthAlliesCriticalUp() : base() {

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
                if (cha.cAttribute.Element != CharacterElement.EARTH)
                    continue;
                if(cha.IsSameTeam(buffCreator)) {
                    CreateBuffSignDataOn(cha);
                    // The ally's attributes are recomputed right after it is marked, so the
                    // DoBuffSignDataAttributeForAlly bonus below takes effect now instead of
                    // waiting for a later recompute.
                    cha.DoAttributeChangeByBuff();
                }
            }
        }

        public override void DoBuffSignDataAttributeForAlly(Character ally, BuffSignData buffSignData) {
            // This adds buffRangeValue as a flat amount to CriticalRatePlus. Nothing is added
            // while the creator is dead.
            if(!this.buffCreator.IsDead) 
                ally.cAttribute.value[CharAttrType.CriticalRatePlus] += this.buffRangeValue;
        }
    }
}
