/*
 * Adds y percent of base damage when the target's current HP is above buffRangeValue percent of
 * its max HP.
 */
using legend.battle.logic;
using static g.txt.TXTFactory;

namespace legend.battle.logic {
    public class P1176DamageMoreOnWhoHpHigh : Buff {
        public P1176DamageMoreOnWhoHpHigh() : base() {

        }

		
        public override void SetTriggerType() {
            this.triggerType = BuffTriggerType.NoTrigger;
        }

        public override void DoDamageAttributeBuffAsAttacker(CharacterAttribute attrWhoHasBuff, CharacterAttribute attrTheOther, ActionResult ar, CharacterResult cr) {
           // This is an integer percent, rounded down: HP 751 of MaxHP 1000 gives 75, which fails
           // against a buffRangeValue of 75 because the check is strictly greater.
           int num = attrTheOther.HP * 100 / attrTheOther.value[CharAttrType.MaxHP];
           if (num > this.buffRangeValue) {
               attrWhoHasBuff.aaData.damage += attrWhoHasBuff.aaData.damageBase * (fix64)((long)this.y) / (fix64)100L;
               if (this.doAR != ar) {
                   doAR = ar;
                   // The display result is sent with a null turn, and doAR limits it to once per
                   // action.
                   this.CreateAndSendSimpleDoBuffResult(ar, null, cr);
               }
           }    
        }
    }
}
