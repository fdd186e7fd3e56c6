
/*
 * Raises both front and back defence by buffRangeValue while the receiver is in the middle
 * position. Unlike the dodge-at-sides buff, creation always sends its display result, whatever the
 * position.
 */
namespace legend.battle.logic
{//Buff
    public class P1063DefenceUpWhenInTheMiddle : Buff
    {
        public P1063DefenceUpWhenInTheMiddle()
            : base()
        {
        }

        public override void SetTriggerType()
        {
            triggerType = BuffTriggerType.NoTrigger;
            isAttributeBuff = true;
        }

        public override void DoAttribute()
        {
            // A single position check covers both defence stats, so they always move together.
            if (buffReceiver.IsInTheMiddle())
            {
                buffReceiver.cAttribute.value[CharAttrType.BackDefence] += buffRangeValue;
                buffReceiver.cAttribute.value[CharAttrType.FrontDefence] += buffRangeValue;
            }
        }

        public override void DoWhenCreated(CharacterResult cr, ActionResult ar, Turn turn)
        {
            base.DoWhenCreated(cr, ar, turn);
            CreateAndSendSimpleDoBuffResult(ar, turn, cr);
        }
    }
}
