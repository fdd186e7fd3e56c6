
/*
 * Grants the holder a damage bonus that stacks with each kill. On each kill, DoWhenKillSomeone
 * adds buffRangeValue to a sign-data counter on the attacker and caps it at buffBuffNameValue. The
 * attacker-side hook turns that counter into a percent of base damage. On defence, incoming damage
 * is always cut by the full cap percent, whatever the counter holds.
 */
namespace legend.battle.logic
{//Buff
    public class P1047AttackDefenceUpWhenKillsSomeone:Buff
    {  
        public P1047AttackDefenceUpWhenKillsSomeone():base()
        { 
        }

        public override void SetTriggerType()
        {
            triggerType = BuffTriggerType.WhenKillSomeOne;
        }
      
        public override void DoWhenKillSomeone(CharacterResult cr, ActionResult ar, Turn turn)
        {
            BuffSignData data = CreateBuffSignDataOn(whoIsAttacking);
            data.data += buffRangeValue;
            // Clamp the stack, e.g. with range 15 and cap 40, successive kills give 15, 30, 40,
            // 40.
            if (data.data > buffBuffNameValue) data.data = buffBuffNameValue;
            CreateAndSendSimpleDoBuffResult(ar, turn, cr);
        }

        public override void DoBuffSignDataDamageAttributeBuffAsAttacker(CharacterAttribute attackerAttr, CharacterAttribute defenderAttr, ActionResult ar, BuffSignData data, CharacterResult cr)
        {
            // Adds the accumulated stack value as a percent of base damage, e.g. base 200 with 15 stacked adds 30.
            attackerAttr.aaData.damage += attackerAttr.aaData.damageBase*data.data/100;
        }

        public override void DoBuffSignDataDamageAttributeBuffAsDefender(CharacterAttribute attackerAttr, CharacterAttribute defenderAttr,
               ActionResult ar, BuffSignData data, Turn turn, fix64 sumLimit)
        {
            attackerAttr.aaData.damage -= attackerAttr.aaData.damageBase * buffBuffNameValue / 100;
        }
    }
}
