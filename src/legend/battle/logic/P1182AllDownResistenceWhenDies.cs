/*
 * Death trigger: when the holder is killed, each living character not on the creator's team
 * receives generated passive buff 1, added after the action.
 */
using legend.battle.logic;
using static g.txt.TXTFactory;
using System.Collections.Generic;

namespace legend.battle.logic {
    public class P1182AllDownResistenceWhenDies : Buff {
        public P1182AllDownResistenceWhenDies() : base() {

        }

        public override void SetTriggerType() {
            this.triggerType = BuffTriggerType.NoTrigger;
        }

        public override void DoWhenBeKilled(CharacterResult cr, ActionResult ar, Turn turn) {
            // doAR limits this to one pass per ActionResult.
            if(this.doAR != ar) {
                doAR = ar;
                List<Character> charList = battleManager.GetCharacterList();
                foreach(Character c in charList) {
                    if(c.IsDead)
                        continue;
                    if(c.IsSameTeam(buffCreator))
                        continue;

                    Buff buff = this.CreatePassiveGeneratedBuff(1);
                    buff.buffCreator = this.buffCreator;
                    buff.buffReceiver = c;

                    // Each enemy gets its own buff instance, and a display result is sent for each
                    // one inside the loop.
                    BuffFactory.GetInstance().AddBuffTo(buff.buffCreator, buff.buffReceiver, buff, cr, ar, turn, BuffTimeType.AfterAction);
                    this.CreateAndSendSimpleDoBuffResult(ar, turn, cr);
                }
            }
        }
    }
}
