/*
 * Stacking slow on enemies. Before every turn, each living character not on the creator's team
 * gets a sign data record, or has its existing record grow by buffRangeValue. The record is capped
 * at buffRangeValue times y, and its value is subtracted from that character's Speed.
 */
using legend.battle.logic;
using static g.txt.TXTFactory;
using System.Collections.Generic;

namespace legend.battle.logic {
    public class P1188SpeedSlowDownAllEnemies : Buff {
        public P1188SpeedSlowDownAllEnemies() : base() {

        }
        
        public override void SetTriggerType() {
            this.triggerType = BuffTriggerType.EveryTurn;
        }

        public override void DoBuffSignDataAttributeForAlly(Character ally, BuffSignData buffSignData) {
            // Speed is lowered by the record's value and held at a minimum of zero: Speed 8 with
            // data 15 becomes 0.
            ally.cAttribute.value[CharAttrType.Speed] -= buffSignData.data;
            if (ally.cAttribute.value[CharAttrType.Speed] < 0) {
                ally.cAttribute.value[CharAttrType.Speed] = 0;
            }
        }

        public override void DoBeforeTurn(CharacterResult cr, ActionResult ar, Turn turn) {
            List<Character> charlist = battleManager.GetCharacterList();
            foreach(Character c in charlist) {
                if(c.IsDead)
                    continue;
                if(c.IsSameTeam(buffCreator))
                    continue;
                BuffSignData bsd = this.GetBuffSignDataOn(c);
                if(bsd == null) {
                    bsd = this.CreateBuffSignDataOn(c);
                }
                else {
                    if(bsd.data >= this.buffRangeValue*this.y)
                        return;
                    bsd.data += this.buffRangeValue;
                }
                // With buffRangeValue 5 and y 4 the cap is 20; a record at 18 grows to 23 and is
                // cut back to 20.
                if(bsd.data > this.buffRangeValue*this.y)
                    bsd.data = this.buffRangeValue*this.y;

                // Recomputes the enemy's attributes so the new slow value takes effect through
                // DoBuffSignDataAttributeForAlly.
                c.DoAttributeChangeByBuff();
            }
        }
    }
}
