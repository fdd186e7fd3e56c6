/*
 * An attribute buff that raises its receiver's AccuracyPlus value by buffRangeValue and reports
 * once when created.
 */
using UnityEngine;
using fogs.proto.msg;

namespace legend.battle.logic
{
	public class P1028AccuracyUp : Buff
	{
		public P1028AccuracyUp ()
		{
		}

		public override void SetTriggerType ()
        {
            triggerType = BuffTriggerType.NoTrigger;
            isAttributeBuff = true;

		}
        public override void DoAttribute()
        {
            // This adds to the current value, unlike P1018FirstHand, which resets the value from
            // baseValue.
            buffReceiver.cAttribute.value[CharAttrType.AccuracyPlus] += buffRangeValue;
        }

        public override void DoWhenCreated(CharacterResult cr, ActionResult ar, Turn turn)
        {
            base.DoWhenCreated(cr, ar, turn);

            // Reports after base creation, once per creation.
            CreateAndSendSimpleDoBuffResult(ar, turn, cr);
        }

	}
	
}
