/*
 * Passive hit effect: each time the holder hits someone, it rolls a chance and, on success, drains
 * a fixed amount of MP from the target to the attacker.
 */
using legend.battle.logic;
using static g.txt.TXTFactory;

namespace legend.battle.logic {
    public class P1169DrainMpWhenAttack : Buff {
        public P1169DrainMpWhenAttack() : base() {

        }
      
        public override void SetTriggerType() {
            this.triggerType = BuffTriggerType.NoTrigger;
        }

        public override void DoWhenHitSomeone(CharacterResult cr, ActionResult ar, Turn turn) {
            // A roll below buffRangeValue triggers the drain, so buffRangeValue acts as a chance
            // out of 100: a value of 30 fires on rolls 0 to 29.
            int probability = battleManager.GetRandomG().nextInt(0, 100);
            if(probability < this.buffRangeValue) {
                // y is stored in resultValue before the drain and is the amount passed to
                // DrainMPFrom.
                this.resultValue = this.y;
                this.whoIsAttacking.DrainMPFrom(this.whoIsAttacked, this.resultValue);
                DoBuffResult dbr = this.CreateDoBuffResult(this.whoIsAttacking, this.whoIsAttacking, 0, cr, true);
                ar.buffResultAfterHitList.Add(dbr);             
            }
        }
    }
}
