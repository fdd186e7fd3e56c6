
/*
 * Adds buffRangeValue dodge only while the receiver is not in the middle position. Creation
 * likewise runs the base step and sends its display result only in that case.
 */
namespace legend.battle.logic
{//Buff
    public class P1062DodgeUpWhenAtSides:Buff
    {  
        public P1062DodgeUpWhenAtSides():base()
        { 
        }

        public override void SetTriggerType()
        {
            triggerType = BuffTriggerType.NoTrigger;
            isAttributeBuff = true;
        }
      
        public override void DoAttribute()
        {
            // The position is checked on every attribute pass, so the bonus follows where the
            // receiver currently stands.
            if (!buffReceiver.IsInTheMiddle())
            {
                buffReceiver.cAttribute.value[CharAttrType.Dodge] += buffRangeValue;
            }
        }

        public override void DoWhenCreated(CharacterResult cr, ActionResult ar, Turn turn)
        {
            if (!buffReceiver.IsInTheMiddle())
            {
                base.DoWhenCreated(cr, ar, turn);
                CreateAndSendSimpleDoBuffResult(ar, turn, cr);
            }
        }
    }
}
