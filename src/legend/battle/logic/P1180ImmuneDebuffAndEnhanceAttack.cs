/*
 * Attribute buff that raises the receiver's debuff resistance. On attack, it adds attack and
 * intelligence that grow in steps with the turn number.
 */
using legend.battle.logic;
using static g.txt.TXTFactory;

namespace legend.battle.logic {
    public class P1180ImmuneDebuffAndEnhanceAttack : Buff {
        public P1180ImmuneDebuffAndEnhanceAttack() : base() {

        }

        public override void SetTriggerType() {
            this.triggerType = BuffTriggerType.NoTrigger;
            this.isAttributeBuff = true;
        }

        /// <summary>
        /// Adds buffRangeValue to DebuffResistancePlus each time attributes are applied.
        /// </summary>
        public override void DoAttribute() {
            //免疫负面状态
            this.buffReceiver.cAttribute.value[CharAttrType.DebuffResistancePlus] += this.buffRangeValue;
        }

        public override void DoAttackAttributeBuffAsAttacker(CharacterAttribute attrWhoHasBuff, CharacterAttribute attrTheOther, ActionResult ar, CharacterResult cr) {
            // The bonus percent is turnID divided by y, rounded down, times z. Turn 7 with y 3 and
            // z 10 gives 20, so attack gains 20 percent of Strength and inte gains 20 percent of
            // Intelligent. y must be nonzero.
            int val1 = attrWhoHasBuff.aaData.turnID/this.y*this.z;
            int val2 = attrWhoHasBuff.aaData.turnID/this.y*this.z;
            attrWhoHasBuff.aaData.attack += (fix64)((long)attrWhoHasBuff.value[CharAttrType.Strength])*(fix64)((long)val1)/(fix64)100L;
            attrWhoHasBuff.aaData.inte += (fix64)((long)attrWhoHasBuff.value[CharAttrType.Intelligent])*(fix64)((long)val2)/(fix64)100L;
        }
    }
}
