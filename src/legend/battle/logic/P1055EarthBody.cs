
/*
 * Cuts damage taken from earth-element attackers by buffRangeValue percent of their base damage,
 * and shows the buff once per action.
 */
namespace legend.battle.logic
{//Buff
    public class P1055EarthBody:Buff
    {  
        public P1055EarthBody():base()
        { 
        }

        public override void SetTriggerType()
        {
            triggerType = BuffTriggerType.NoTrigger;
        }

        public override void DoDamageAttributeBuffAsDefender(CharacterAttribute attrWhoHasBuff, CharacterAttribute attrTheOther,
               ActionResult ar, CharacterResult cr, Turn turn)
        {
            if (attrTheOther.aaData.element == CharacterElement.EARTH)
            {
                Character buffHolder = battleManager.GetCharacter(attrWhoHasBuff.posID);
                attrTheOther.aaData.damage -= attrTheOther.aaData.damageBase * buffRangeValue / 100;
                // doAR holds the last displayed action, so repeated earth hits within one action
                // send only one result, while a new action sends another.
                if (doAR != ar)
                {
                    doAR = ar;
                    CreateAndSendSimpleDoBuffResult(ar, turn, cr);
                }
            }
        }
    }
}
