/*
 * An attribute buff with EveryTurnBeforeAction timing. It marks its receiver to move first and
 * sets the receiver's accuracy bonus to its base value plus buffRangeValue. It reports once when
 * created.
 */
using UnityEngine;
using fogs.proto.msg;

namespace legend.battle.logic
{
	public class P1018FirstHand : Buff
	{
        public P1018FirstHand()
		{
		}

        public override void SetTriggerType()
		{
            triggerType = BuffTriggerType.EveryTurnBeforeAction; 
            isAttributeBuff = true;

		}
        public override void DoAttribute()
        {
            buffReceiver.cAttribute.IsFirstHand = true;
            // This assigns from baseValue instead of adding, so calling DoAttribute again never
            // stacks the bonus.
            buffReceiver.cAttribute.value[CharAttrType.AccuracyPlus] = buffReceiver.cAttribute.baseValue[CharAttrType.AccuracyPlus] + buffRangeValue;
        }

        public override void DoWhenCreated(CharacterResult cr, ActionResult ar, Turn turn)
        {
            base.DoWhenCreated(cr, ar, turn);
            CreateAndSendSimpleDoBuffResult(ar, turn, cr);
        }
	}
}
