/*
 * Air team aura: on creation it marks each living air character on the creator's team and raises
 * their dodge rate by buffRangeValue while the creator lives.
 */
using legend.battle.logic;
using static g.txt.TXTFactory;
using System.Collections.Generic;

namespace legend.battle.logic {
    public class P1174WindAlliesDodgeUp : Buff {
        public P1174WindAlliesDodgeUp() : base() {

        }
        
        public override void SetTriggerType() {
            this.triggerType = BuffTriggerType.NoTrigger;
            this.presentAddBuffWhenTurnStart = true;
        }

        public override void DoWhenCreated(CharacterResult cr, ActionResult ar, Turn turn) {
            base.DoWhenCreated(cr, ar, turn);
            this.CreateAndSendSimpleDoBuffResult(ar, turn, cr);
            List<Character> list = battleManager.GetCharacterList();
            foreach(Character cha in list) {
                if(cha.IsDead)
                    continue;
                if(cha.cAttribute.Element != CharacterElement.AIR)
                    continue;
                if(cha.IsSameTeam(buffCreator)) {
                    CreateBuffSignDataOn(cha);
                    // The ally's attributes are recomputed right after it is marked, so the dodge
                    // bonus below applies immediately.
                    cha.DoAttributeChangeByBuff();
                }
            }
        }

        public override void DoBuffSignDataAttributeForAlly(Character ally, BuffSignData buffSignData) {
            // This adds buffRangeValue as a flat amount to DodgeRatePlus, but only while the
            // creator is alive.
            if(!this.buffCreator.IsDead)
                ally.cAttribute.value[CharAttrType.DodgeRatePlus] += this.buffRangeValue;
        }
    }
}
