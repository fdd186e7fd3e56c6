
/*
 * When created on a receiver outside the front row, puts sign data on the living character
 * directly in front of it. That character then gains buffRangeValue percent of base damage when
 * attacking and cuts incoming damage by buffBuffNameValue percent of the attacker's base damage.
 * Both effects apply only while the buff creator is alive.
 */
namespace legend.battle.logic
{//Buff
    public class P1073EnhanceTheOneInFrontOfMe:Buff
    {  
      
        public P1073EnhanceTheOneInFrontOfMe():base()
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
            // A front-row receiver has nobody ahead of it, so nothing is marked and no result is
            // sent.
            if (!buffReceiver.IsInFrontRow())
            {
                Character character = buffReceiver.GetCharacterInFrontOf();
                // A null, dead or attribute-less neighbour is skipped, which leaves the buff with
                // no effect.
                if (character != null && !character.IsDead && character.cAttribute != null)
                {
                    CreateBuffSignDataOn(character);
                    CreateAndSendSimpleDoBuffResult(ar, turn, cr);                   
                }
            }
        }

        public override void DoBuffSignDataDamageAttributeBuffAsAttacker(CharacterAttribute attackerAttr, CharacterAttribute defenderAttr, ActionResult ar, BuffSignData data, CharacterResult cr)
        {
            // Checked on every hit, so the bonus stops as soon as the creator dies.
            if (!buffCreator.IsDead)
            {
                attackerAttr.aaData.damage += attackerAttr.aaData.damageBase * buffRangeValue / 100;
            }
        }

        public override void DoBuffSignDataDamageAttributeBuffAsDefender(CharacterAttribute attackerAttr, CharacterAttribute defenderAttr,
               ActionResult ar, BuffSignData data, Turn turn, fix64 sumLimit)
        {
            if (!buffCreator.IsDead)
            {
                attackerAttr.aaData.damage -= attackerAttr.aaData.damageBase * buffBuffNameValue / 100;
            }
        }
    }
}
