
/*
 * Each hit taken adds buffRangeValue to a counter on the holder, capped at buffBuffNameValue.
 * Incoming damage is then cut by that counter as a percent of the attacker's base damage.
 */
namespace legend.battle.logic
{//Buff
    public class P1069DefenceUpWhenBeAttacked:Buff
    {  
        public P1069DefenceUpWhenBeAttacked():base()
        {
        }

        public override void SetTriggerType()
        {
            triggerType = BuffTriggerType.NoTrigger; 
        }

        public override void DoWhenBeHit(CharacterResult cr, ActionResult ar, Turn turn)
        {
            BuffSignData data = CreateBuffSignDataOn(whoIsAttacked);
            data.data += buffRangeValue;
            // e.g. with range 10 and cap 25, three hits leave 10, 20, 25.
            if (data.data > buffBuffNameValue) data.data = buffBuffNameValue;
            CreateAndSendSimpleDoBuffResult(ar, turn, cr);
        }

        public override void DoBuffSignDataDamageAttributeBuffAsDefender(CharacterAttribute attackerAttr,
            CharacterAttribute defenderAttr, ActionResult ar, BuffSignData data, Turn turn, fix64 sumLimit)
        {
            // e.g. a counter of 20 against a base of 300 removes 60.
            attackerAttr.aaData.damage -= attackerAttr.aaData.damageBase * (fix64)data.data / 100;
        }
    }
}
