
/*
 * A marker buff with no trigger and no effect code of its own.
 */
namespace legend.battle.logic
{//Buff
    public class P1067MagicShield:Buff
    {  
        public P1067MagicShield():base()
        { 
        }

        public override void SetTriggerType()
        {
            triggerType = BuffTriggerType.NoTrigger;           
        }
    }
}
