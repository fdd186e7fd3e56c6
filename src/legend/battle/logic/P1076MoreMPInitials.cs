
/*
 * On creation, adds buffRangeValue MP to the receiver once and queues a start-of-turn display
 * result that shows that amount.
 */
namespace legend.battle.logic
{//Buff
    public class P1076MoreMPInitials:Buff
    {  
      
        public P1076MoreMPInitials():base()
        { 
        }

        public override void SetTriggerType()
        {
            triggerType = BuffTriggerType.NoTrigger;
            presentAddBuffWhenTurnStart = true;
        }
      
        public override void DoWhenCreated(CharacterResult cr, ActionResult ar, Turn turn)
        {
            base.DoWhenCreated(cr, ar, turn);  
            buffReceiver.cAttribute.MP += buffRangeValue;
            // The result carries buffRangeValue as its value so the gained MP can be shown at turn
            // start.
            DoBuffResult r = CreateDoBuffResult(buffReceiver, buffReceiver, buffRangeValue, cr,true);
            turn.AddBuffResultAtStart(r);
        }
    }
}
