/*
 * Stacking reward for dodging. Each dodge grows a sign data record on the dodger by
 * buffRangeValue, up to a cap of y. The record's value is added as a percentage of base damage to
 * that character's attacks.
 */
using legend.battle.logic;
using static g.txt.TXTFactory;

namespace legend.battle.logic {
    public class P1175DamageUpWhenDodge : Buff {
        public P1175DamageUpWhenDodge() : base() {

        }

        
        public override void SetTriggerType() {
            this.triggerType = BuffTriggerType.NoTrigger;
        }

        public override void DoWhenDodge(CharacterResult cr, ActionResult ar, Turn turn) {
            // The record is kept on whoIsAttacked, the character that just dodged.
            BuffSignData buffData = this.GetBuffSignDataOn(this.whoIsAttacked);
            if(buffData==null) {
                buffData = this.CreateBuffSignDataOn(this.whoIsAttacked);
            }
            else {
                buffData.data += this.buffRangeValue;
            }

            // The clamp covers both new and existing records: a record at 25 with buffRangeValue
            // 10 becomes 35 and is cut back to 30 when y is 30.
            if(buffData.data > this.y)
                buffData.data = this.y;
            this.CreateAndSendSimpleDoBuffResult(ar, turn, cr);
        }
        
        public override void DoBuffSignDataDamageAttributeBuffAsAttacker(CharacterAttribute attackerAttr, CharacterAttribute defenderAttr, ActionResult ar, BuffSignData data, CharacterResult cr) {
            // There is no check on the creator being alive; the bonus lasts as long as the record
            // exists.
            attackerAttr.aaData.damage += attackerAttr.aaData.damageBase*(fix64)((long)data.data)/(fix64)100.0f;
        }
    }
}
