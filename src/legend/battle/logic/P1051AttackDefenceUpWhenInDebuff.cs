
/*
 * While the holder has an abnormal status, it gains buffRangeValue percent of base damage when
 * attacking. It also cuts incoming damage by buffPercentValue percent of the attacker's base
 * damage. Without an abnormal status, both hooks leave damage unchanged.
 */
namespace legend.battle.logic
{//Buff
    public class P1051AttackDefenceUpWhenInDebuff:Buff
    {  
        public P1051AttackDefenceUpWhenInDebuff():base()
        { 
        }

        public override void SetTriggerType()
        {
            triggerType = BuffTriggerType.NoTrigger;
        }

        public override void DoDamageAttributeBuffAsAttacker(CharacterAttribute attrWhoHasBuff, CharacterAttribute attrTheOther,
               ActionResult ar, CharacterResult cr)
        {
            Character buffHolder = battleManager.GetCharacter(attrWhoHasBuff.posID);
            // The status is checked on every hit, so the bonus follows the holder's current state
            // rather than its state when the buff was added.
            if (buffHolder.HasAbnormalBuff())
            {
                attrWhoHasBuff.aaData.damage += attrWhoHasBuff.aaData.damageBase * buffRangeValue / 100;
            }
        }

        public override void DoDamageAttributeBuffAsDefender(CharacterAttribute attrWhoHasBuff, CharacterAttribute attrTheOther,
               ActionResult ar, CharacterResult cr, Turn turn)
        {
            Character buffHolder = battleManager.GetCharacter(attrWhoHasBuff.posID);
            if (buffHolder.HasAbnormalBuff())
            {
                attrTheOther.aaData.damage -= attrTheOther.aaData.damageBase * buffPercentValue / 100;
            }
        }
    }
}
