/*
 * On each attack, this cuts the target's defence by buffRangeValue percent. It also raises the
 * holder's attack by buffRangeValue percent for each target of the order.
 */
using legend.battle.logic;
using static g.txt.TXTFactory;

namespace legend.battle.logic {
    public class P1183DrainDefenceAndAttackUp : Buff {
        public P1183DrainDefenceAndAttackUp() : base() {
        
        }

        public override void SetTriggerType() {
            this.triggerType = BuffTriggerType.NoTrigger;
        }

        public override void DoAttackAttributeBuffAsAttacker(CharacterAttribute attrWhoHasBuff, CharacterAttribute attrTheOther, ActionResult ar, CharacterResult cr) {

            // The cut is a percent of current defence: 400 with buffRangeValue 10 becomes 360.
            attrTheOther.aaData.defence -= (attrTheOther.aaData.defence * (fix64)((long)this.buffRangeValue)) / (fix64)100L;        

            int targetnum = ar.order.targets.Count;

            // The gain scales with the order's target count: buffRangeValue 10 with three targets
            // adds 30 percent of current attack.
            attrWhoHasBuff.aaData.attack += (attrWhoHasBuff.aaData.attack * (fix64)((long)(this.buffRangeValue*targetnum))) / (fix64)100L;   

            Character attackTarget = battleManager.GetCharacter(attrTheOther.posID);
            // The first call for an action sends a display result aimed at this target. Every call
            // then adds one more result, from the creator to this target, before the action.
            if(this.doAR != ar) {
                doAR = ar;
                DoBuffResult dbr1 = this.CreateAndSendSimpleDoBuffResult(ar, null, cr);
                dbr1.buff.skillTarget = battleManager.GetCharacter(attrTheOther.posID);
            }
            DoBuffResult dbr = this.CreateDoBuffResult(buffCreator, attackTarget, 0, cr, false);
            ar.buffResultListBeforeAction.Add(dbr);
        }
    }
}
