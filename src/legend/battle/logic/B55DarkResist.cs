/*
 * Attribute buff that adds buffPercentValue to the receiver's dark adjustment percentage whenever
 * DoAttribute runs.
 */
using System.Collections.Generic;
using UnityEngine;

namespace legend.battle.logic
{
	public class B55DarkResist : Buff
	{
		public B55DarkResist()
		{
		}

		public override void SetTriggerType()
		{
			triggerType = BuffTriggerType.NoTrigger;
			isAttributeBuff = true;
			buffTip = "+暗抗";
		}

		/// <summary>
		/// Equivalent to value[AttributePercentageDarkAdj] += buffPercentValue on the receiver.
		/// </summary>
		public override void DoAttribute()
		{
			Dictionary<CharAttrType, int> value;
			CharAttrType key;
			(value = buffReceiver.cAttribute.value)[key = CharAttrType.AttributePercentageDarkAdj] = value[key] + buffPercentValue;
		}
	}
}
