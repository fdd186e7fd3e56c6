/*
 * Attribute buff that adds buffPercentValue to the receiver's fire adjustment percentage whenever
 * DoAttribute runs.
 */
using System.Collections.Generic;
using UnityEngine;

namespace legend.battle.logic
{
	public class B50FireResist : Buff
	{
		public B50FireResist()
		{
		}

		public override void SetTriggerType()
		{
			triggerType = BuffTriggerType.NoTrigger;
			isAttributeBuff = true;
			buffTip = "+火抗";
		}

		/// <summary>
		/// Equivalent to value[AttributePercentageFireAdj] += buffPercentValue on the receiver.
		/// </summary>
		public override void DoAttribute()
		{
			Dictionary<CharAttrType, int> value;
			CharAttrType key;
			(value = buffReceiver.cAttribute.value)[key = CharAttrType.AttributePercentageFireAdj] = value[key] + buffPercentValue;
		}
	}
}
