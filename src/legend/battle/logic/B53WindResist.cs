/*
 * Attribute buff that adds buffPercentValue to the receiver's wind adjustment percentage whenever
 * DoAttribute runs.
 */
using System.Collections.Generic;
using UnityEngine;

namespace legend.battle.logic
{
	public class B53WindResist : Buff
	{
		public B53WindResist()
		{
		}

		public override void SetTriggerType()
		{
			triggerType = BuffTriggerType.NoTrigger;
			isAttributeBuff = true;
			buffTip = "+风抗";
		}

		/// <summary>
		/// Equivalent to value[AttributePercentageWindAdj] += buffPercentValue on the receiver.
		/// </summary>
		public override void DoAttribute()
		{
			Dictionary<CharAttrType, int> value;
			CharAttrType key;
			(value = buffReceiver.cAttribute.value)[key = CharAttrType.AttributePercentageWindAdj] = value[key] + buffPercentValue;
		}
	}
}
