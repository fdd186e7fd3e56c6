
/*
 * Adds damage when the holder's intelligence exceeds the target's. The lead is turned into a
 * percent of the target's intelligence, split into steps of buffBuffNameValue and capped at
 * buffLimitValue. Each step adds one percent of base damage, and the buff is shown once per
 * action.
 */
namespace legend.battle.logic
{//Buff
    public class P1065Genius:Buff
    {  
      
        public P1065Genius():base()
        { 
        }

        public override void SetTriggerType()
        {
            triggerType = BuffTriggerType.NoTrigger;
        }
      
        public override void DoDamageAttributeBuffAsAttacker(CharacterAttribute attrWhoHasBuff, CharacterAttribute attrTheOther,
               ActionResult ar, CharacterResult cr)
        {
            int intelligentDiffValue = attrWhoHasBuff.value[CharAttrType.Intelligent] - attrTheOther.value[CharAttrType.Intelligent];
            // An equal or lower intelligence gives no bonus and no display result.
            if (intelligentDiffValue > 0)
            {
                // Zero target intelligence counts as an unlimited lead, which the step cap below
                // then bounds.
                int diffRatio = attrTheOther.value[CharAttrType.Intelligent] != 0 ? intelligentDiffValue*100 / attrTheOther.value[CharAttrType.Intelligent] : int.MaxValue;
                if (buffBuffNameValue > 0)
                {
                    // e.g. 150 against 100 gives a ratio of 50; with a step of 10 that is 5 steps,
                    // so base damage 400 gains 20.
                    int times = diffRatio / buffBuffNameValue;
                    if (times > buffLimitValue) times = buffLimitValue;
                    attrWhoHasBuff.aaData.damage += attrWhoHasBuff.aaData.damageBase * ((fix64)times / 100);
                    if (doAR != ar)
                    {
                        doAR = ar;
                        CreateAndSendSimpleDoBuffResult(ar, null, cr);                        
                    }                   
                }
            }
        }
    }
}
