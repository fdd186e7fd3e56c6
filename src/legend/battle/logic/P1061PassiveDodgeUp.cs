
/*
 * An attribute buff that adds buffRangeValue to the receiver's dodge whenever attributes are
 * applied. It sends a display result once, when created.
 */
namespace legend.battle.logic
{//Buff
    public class P1061PassiveDodgeUp:Buff
    {  
        public P1061PassiveDodgeUp():base()
        {
        }
        public override void SetTriggerType()
        {
            triggerType = BuffTriggerType.NoTrigger;
            isAttributeBuff = true;
        }
        public override void DoAttribute()
        {
            buffReceiver.cAttribute.value[CharAttrType.Dodge] += buffRangeValue;
        }
        public override void DoWhenCreated(CharacterResult cr, ActionResult ar, Turn turn)
        {
            // The base creation step runs before the display result is sent.
            base.DoWhenCreated(cr, ar, turn);
            CreateAndSendSimpleDoBuffResult(ar, turn, cr);
        }
    }
}
