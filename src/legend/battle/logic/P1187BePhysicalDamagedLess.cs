/*
 * Reduces physical damage taken. When the holder is hit by a Physics or StrengthAndPhysics attack,
 * the attacker's damage drops by buffRangeValue percent of base damage, and this is shown once per
 * action.
 */
using legend.battle.logic;
using static g.txt.TXTFactory;

namespace legend.battle.logic {
    public class P1187BePhysicalDamagedLess : Buff {
        public P1187BePhysicalDamagedLess() : base() {
           
        }

        public override void SetTriggerType() {
            this.triggerType = BuffTriggerType.NoTrigger;
        }

        /// <summary>
        /// This empty override means creation does nothing, and the base class's creation step is
        /// not run.
        /// </summary>
        public override void DoWhenCreated(CharacterResult cr, ActionResult ar, Turn turn) {
        }

        public override void DoDamageAttributeBuffAsDefender(CharacterAttribute attrWhoHasBuff, CharacterAttribute attrTheOther, ActionResult ar, CharacterResult cr, Turn turn) {
            // Without a CharacterResult the attack's attribute cannot be read, so nothing is
            // reduced.
            if(cr != null) {
                Character attacker = battleManager.GetCharacter(attrTheOther.posID);
                if(cr.attribute == (int)AttributeType.Physics || cr.attribute == (int)AttributeType.StrengthAndPhysics) {
                    // damageBase 600 with buffRangeValue 20 removes 120.
                    attrTheOther.aaData.damage -= attrTheOther.aaData.damageBase*(fix64)(long)this.buffRangeValue/(fix64)100.0f;
                    if(doAR != ar) {
                        doAR = ar;
                        this.CreateAndSendSimpleDoBuffResult(ar, turn, cr);
                    }
                }
            }
        }
    }
}
