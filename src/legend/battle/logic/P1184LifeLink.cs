/*
 * Links the creator with the character in the paired row of three. On creation it puts sign data
 * on that partner and records the partner as skillTarget.
 */
using legend.battle.logic;
using static g.txt.TXTFactory;

namespace legend.battle.logic {
    public class P1184LifeLink : Buff {
        public P1184LifeLink() : base() {

        } 
        
        public override void SetTriggerType() {
            this.triggerType = BuffTriggerType.NoTrigger;
        }

        public override void DoWhenCreated(CharacterResult cr, ActionResult ar, Turn turn) {
            int targetpos = 0;
            // PosID / 3 picks the row. Rows 0 and 2 pair with the row after, other rows with the
            // row before: PosID 1 gives 4, PosID 4 gives 1, PosID 7 gives 10.
            if(buffCreator.PosID/3 == 0 || buffCreator.PosID/3 == 2) {
                targetpos = buffCreator.PosID + 3 ;
            }
            else {
                targetpos = buffCreator.PosID - 3;
            }

            Character buffReceiver = battleManager.GetCharacter(targetpos);
            // If the partner slot is empty or its character is dead, no mark is made and no result
            // is sent.
            if(buffReceiver == null) {
                return;
            }

            if(buffReceiver.IsDead)
                return;
            this.CreateBuffSignDataOn(buffReceiver);
            this.skillTarget = buffReceiver;
            this.CreateAndSendSimpleDoBuffResult(ar, turn, cr);
        }
    }
}
