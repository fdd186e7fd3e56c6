
/*
 * Reacts to an ally's death by setting sign data on the buff creator to buffRangeValue. The damage
 * hooks then add buffRangeValue percent of base damage when attacking and cut incoming damage by
 * buffBuffNameValue percent of the attacker's base damage when defending.
 */
namespace legend.battle.logic
{//Buff
    public class P1048AttackDefenceUpWhenAliesDie:Buff
    {  
        public P1048AttackDefenceUpWhenAliesDie():base()
        { 
        }

        public override void SetTriggerType()
        {
            triggerType = BuffTriggerType.NoTrigger;
        }
      
        public override void DoWhenAlliesBeKilled(CharacterResult cr, ActionResult ar, Turn turn)
        {
            BuffSignData data = CreateBuffSignDataOn(buffCreator);
            // Only the first death, while the counter is still zero, sends the display result.
            // Later deaths just set the same value again, so the bonus does not grow.
            if (data.data == 0) CreateAndSendSimpleDoBuffResult(ar, turn, cr);
            data.data = buffRangeValue; 
        }

        public override void DoBuffSignDataDamageAttributeBuffAsAttacker(CharacterAttribute attackerAttr, CharacterAttribute defenderAttr, ActionResult ar, BuffSignData data, CharacterResult cr)
        {
            attackerAttr.aaData.damage += attackerAttr.aaData.damageBase * buffRangeValue / 100;
        }

        public override void DoBuffSignDataDamageAttributeBuffAsDefender(CharacterAttribute attackerAttr, CharacterAttribute defenderAttr,
               ActionResult ar, BuffSignData data, Turn turn, fix64 sumLimit)
        {
            attackerAttr.aaData.damage -= attackerAttr.aaData.damageBase * buffBuffNameValue / 100;
        }
    }
}
