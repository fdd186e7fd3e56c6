
/*
 * A passive buff that only sets its trigger type so that it never fires on its own.
 */
namespace legend.battle.logic
{//Buff
    public class P1046Flying:Buff
    {  
        public P1046Flying():base()
        { 
        }

        public override void SetTriggerType()
        {
            triggerType = BuffTriggerType.NoTrigger;
        }
    }
}
