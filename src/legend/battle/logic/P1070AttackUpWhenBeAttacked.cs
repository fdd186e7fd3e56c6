
/*
 * Each hit taken adds buffRangeValue to a counter on the holder, capped at buffBuffNameValue. The
 * holder's outgoing damage then gains that counter as a percent of its base damage.
 */
namespace legend.battle.logic
{//Buff
    public class P1070AttackUpWhenBeAttacked:Buff
    {  
        public P1070AttackUpWhenBeAttacked():base()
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
            // e.g. with range 5 and cap 12, three hits give 5, 10, 12.
            if (data.data > buffBuffNameValue) data.data = buffBuffNameValue;
            CreateAndSendSimpleDoBuffResult(ar, turn, cr);
        }

        public override void DoBuffSignDataDamageAttributeBuffAsAttacker(CharacterAttribute attackerAttr,
            CharacterAttribute defenderAttr, ActionResult ar, BuffSignData data, CharacterResult cr)
        {
            // e.g. a counter of 12 on a base of 250 adds 30.
            attackerAttr.aaData.damage += attackerAttr.aaData.damageBase*(fix64)data.data / 100;
        }
    }
}
