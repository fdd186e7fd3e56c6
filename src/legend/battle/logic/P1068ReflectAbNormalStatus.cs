
/*
 * A marker buff that never triggers and adds no behaviour of its own.
 */
namespace legend.battle.logic
{//Buff
    public class P1068ReflectAbNormalStatus:Buff
    {  
        public P1068ReflectAbNormalStatus():base()
        { 
        }

        public override void SetTriggerType()
        {
            triggerType = BuffTriggerType.NoTrigger;           
        }
    }
}
