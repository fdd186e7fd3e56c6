/*
 * An attribute buff that adds buffRangeValue percent of the receiver's MaxHP, computed by
 * MathHelper.Percentage, to its SpellByPercentageWhenDying value.
 */
using UnityEngine;
using fogs.proto.msg;

namespace legend.battle.logic
{
	public class P1021Cure : Buff
	{
		public P1021Cure ()
		{
		}

		public override void SetTriggerType ()
		{
            triggerType = BuffTriggerType.NoTrigger;
            isAttributeBuff = true;
		}
        public override void DoAttribute()
        {
            // The amount follows the current MaxHP value each time this runs.
            buffReceiver.cAttribute.value[CharAttrType.SpellByPercentageWhenDying] += MathHelper.Percentage(buffReceiver.cAttribute.value[CharAttrType.MaxHP], buffRangeValue);
        }
	}
}
