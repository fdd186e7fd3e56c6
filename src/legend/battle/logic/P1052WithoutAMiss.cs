
/*
 * Makes the holder's attacks always use a fixed hit chance by overwriting it during its own attack
 * calculation.
 */
namespace legend.battle.logic
{//Buff
    public class P1052WithoutAMiss:Buff
    {  
        public P1052WithoutAMiss():base()
        { 
        }

        public override void SetTriggerType()
        {
            triggerType = BuffTriggerType.NoTrigger;
        }
      
        public override void DoAttackAttributeBuffAsAttacker(CharacterAttribute attrWhoHasBuff, CharacterAttribute attrTheOther,
                                                             ActionResult ar, CharacterResult cr)
        {
            // This is an assignment, not an addition, so any earlier hit-chance change in this
            // attack is replaced.
            attrWhoHasBuff.aaData.hitchance = 1000;
        }
    }
}
