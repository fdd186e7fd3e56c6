/*
 * An attribute buff that adds buffRangeValue to its receiver's MPRecovery value.
 */
using UnityEngine;
using fogs.proto.msg;

namespace legend.battle.logic
{
	public class P1026MPRecovery : Buff
	{
		public P1026MPRecovery ()
		{
		}

		public override void SetTriggerType ()
		{
            triggerType = BuffTriggerType.NoTrigger;
            isAttributeBuff = true;

		}
        public override void DoAttribute()
        {
            // Adds to the current value, so it stacks on top of whatever that value already holds.
            buffReceiver.cAttribute.value[CharAttrType.MPRecovery] += buffRangeValue;
        }
	}
}
