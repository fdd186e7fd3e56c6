/*
 * When the holder is hit, the attacker receives generated passive buff 1, with the holder as its
 * creator, added after the action, once per action.
 */
using legend.battle.logic;
using static g.txt.TXTFactory;

namespace legend.battle.logic {
    public class P1178ColdTheEnemyWhenBeHit : Buff {
        public P1178ColdTheEnemyWhenBeHit() : base() {

        } 
		
        public override void SetTriggerType() {
            this.triggerType = BuffTriggerType.NoTrigger;
        }

        public override void DoWhenBeHit(CharacterResult cr, ActionResult ar, Turn turn) {
            // doAR makes repeated calls with the same ActionResult add no further buff or display
            // result.
            if(this.doAR != ar) {
                doAR = ar;
                Buff buff = this.CreatePassiveGeneratedBuff(1);
                buff.buffCreator = this.whoIsAttacked;
                buff.buffReceiver = this.whoIsAttacking;

                BuffFactory.GetInstance().AddBuffTo(buff.buffCreator, buff.buffReceiver, buff, cr, ar, turn, BuffTimeType.AfterAction);
                this.CreateAndSendSimpleDoBuffResult(ar, turn, cr);
            }
        }
    }
}
