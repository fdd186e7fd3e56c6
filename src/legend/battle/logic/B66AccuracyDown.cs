/*
 * No-trigger buff that lowers the receiver's Physical attribute by buffPercentValue whenever
 * DoAttribute runs.
 */
using System.Collections.Generic;
using UnityEngine;

namespace legend.battle.logic
{
	public class B66AccuracyDown : Buff
	{
		public B66AccuracyDown()
		{
		}

		public override void SetTriggerType()
		{
			triggerType = BuffTriggerType.NoTrigger;
			buffTip = "-准";
		}

		/// <summary>
		/// Equivalent to value[Physical] -= buffPercentValue on the receiver.
		/// </summary>
		public override void DoAttribute()
		{
			Dictionary<CharAttrType, int> value;
			CharAttrType key;
			(value = buffReceiver.cAttribute.value)[key = CharAttrType.Physical] = value[key] - buffPercentValue;
		}
	}
}
