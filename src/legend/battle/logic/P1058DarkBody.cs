
/*
 * Cuts damage taken from darkness-element attackers by buffRangeValue percent of their base
 * damage, and shows the buff once per action.
 */
namespace legend.battle.logic
{//Buff
    public class P1058DarkBody:Buff
    {  
        public P1058DarkBody():base()
        { 
        }

        public override void SetTriggerType()
        {
            triggerType = BuffTriggerType.NoTrigger;
        }

        public override void DoDamageAttributeBuffAsDefender(CharacterAttribute attrWhoHasBuff, CharacterAttribute attrTheOther,
               ActionResult ar, CharacterResult cr, Turn turn)
        {
            if (attrTheOther.aaData.element == CharacterElement.DARKNESS)
            {
                Character buffHolder = battleManager.GetCharacter(attrWhoHasBuff.posID);                
                attrTheOther.aaData.damage -= attrTheOther.aaData.damageBase * buffRangeValue / 100;
                // doAR holds the last displayed action, so repeated darkness hits within one
                // action send one result, e.g. base 300 at 20 removes 60 each.
                if (doAR != ar)
                {
                    doAR = ar;
                    CreateAndSendSimpleDoBuffResult(ar, turn, cr);
                }
            }
        }
    }
}
