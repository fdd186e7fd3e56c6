/*
 * Two-sided critical modifier. When the holder lands a critical hit, its critical damage rises by
 * buffRangeValue. When the holder is critically hit, the attacker's critical damage rises by y, so
 * the holder takes more. Both sides share the doAR field to record one display result per action.
 */
using legend.battle.logic;
using static g.txt.TXTFactory;

namespace legend.battle.logic {
    public class P1170CriticalDamageMoreAndBeDamagedMore : Buff {
        public P1170CriticalDamageMoreAndBeDamagedMore() : base() {

        }
    
        public override void SetTriggerType() {
            this.triggerType = BuffTriggerType.NoTrigger;
        }

        public override void DoDamageAttributeBuffAsAttacker(CharacterAttribute attrWhoHasBuff, CharacterAttribute attrTheOther, ActionResult ar, CharacterResult cr) {
            if (attrWhoHasBuff.aaData.isCriticalHit) {
                attrWhoHasBuff.aaData.criticalDamage += (fix64)((long)this.buffRangeValue);
                // doAR remembers the last ActionResult handled, so repeated calls for the same
                // action add only one display result.
                if(this.doAR!=ar) {
                    doAR = ar;
                    DoBuffResult dbr = this.CreateDoBuffResult(this.buffCreator, this.buffReceiver, 0, cr, false);
                    ar.buffResultListBeforeAction.Add(dbr);
                }
            }
        }

        public override void DoDamageAttributeBuffAsDefender(CharacterAttribute attrWhoHasBuff, CharacterAttribute attrTheOther, ActionResult ar, CharacterResult cr, Turn turn) {
            if (attrTheOther.aaData.isCriticalHit) {
                // This changes the attacker's data (attrTheOther), not the holder's, which is how
                // the holder takes extra critical damage.
                attrTheOther.aaData.criticalDamage += (fix64)((long)this.y);
                if(this.doAR!=ar) {
                    doAR = ar;
                    this.CreateAndSendSimpleDoBuffResult(ar, turn, cr);
                }
            }
        }
    }
}
