
/*
 * An attribute buff that adds buffRangeValue to the receiver's critical stat whenever attributes
 * are applied. It sends a display result once, when created.
 */
namespace legend.battle.logic
{//Buff
    public class P1060Criticals:Buff
    {  
      
        public P1060Criticals():base()
        { 
        }

        public override void SetTriggerType()
        {
            triggerType = BuffTriggerType.NoTrigger;
            isAttributeBuff = true;
        }
      
        public override void DoAttribute()
        {
            buffReceiver.cAttribute.value[CharAttrType.Criticals] += buffRangeValue;
        }

        public override void DoWhenCreated(CharacterResult cr, ActionResult ar, Turn turn)
        {
            // The base creation step runs first, then the display result is sent.
            base.DoWhenCreated(cr, ar, turn);
            CreateAndSendSimpleDoBuffResult(ar, turn, cr);
        }
    }
}
