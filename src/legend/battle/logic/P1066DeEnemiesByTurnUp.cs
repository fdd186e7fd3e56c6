/*
 * When created, puts sign data on every living enemy of the creator and queues a start-of-turn
 * display result. Those enemies then take extra damage that grows with the turn number, turnID
 * times buffBuffNameValue divided by buffRangeValue as a percent of the attacker's base damage,
 * for as long as the creator is alive.
 */
using System.Collections.Generic;

namespace legend.battle.logic
{//Buff
    public class P1066DeEnemiesByTurnUp:Buff
    {  
      
        public P1066DeEnemiesByTurnUp():base()
        { 
        }

        public override void SetTriggerType()
        {
            triggerType = BuffTriggerType.NoTrigger;
            presentAddBuffWhenTurnStart = true;
        }

        public override void DoWhenCreated(CharacterResult cr, ActionResult ar, Turn turn)
        {
            base.DoWhenCreated(cr, ar, turn);
            List<Character> chList = battleManager.GetCharacterList();

            // The result is queued at turn start instead of being sent into an action.
            DoBuffResult r = CreateDoBuffResult(buffReceiver, buffReceiver, 0, cr,false);
            turn.AddBuffResultAtStart(r);
            foreach (Character ch in chList)
            {
                // Only enemies alive at creation are marked; characters that appear later are
                // never marked.
                if (!ch.IsDead && !ch.IsSameTeam(buffCreator))
                {             
                   CreateBuffSignDataOn(ch);                   
                }              
            }          
        }

        public override fix64 GetStimulatedBuffSignData(Turn turn)
        {
            // This is the same per-turn value used below, kept in fix64 so fractions survive, e.g.
            // turn 4, name value 5 and range 2 give 10.
            fix64 data = (fix64)turn.turnID * (fix64)buffBuffNameValue / (fix64)buffRangeValue;
            return data;
        }

        public override void DoBuffSignDataDamageAttributeBuffAsDefender(CharacterAttribute attackerAttr, CharacterAttribute defenderAttr,
               ActionResult ar, BuffSignData data, Turn turn, fix64 sumLimit)
        {
            if (!buffCreator.IsDead)
            {
                fix64 limit = (fix64)turn.turnID * (fix64)buffBuffNameValue / (fix64)buffRangeValue;
                // sumLimit is the share already used by earlier effects, and the combined total is
                // held to buffLimitValue, e.g. a limit of 30 with 25 already used leaves 5.
                if (limit + sumLimit > (fix64)buffLimitValue)//recheck to limit the upper bound
                {
                    limit = (fix64)buffLimitValue - sumLimit;
                }
                attackerAttr.aaData.damage += attackerAttr.aaData.damageBase * limit / 100;
            }
        }
    }
}
