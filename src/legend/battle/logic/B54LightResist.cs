/*
 * Attribute buff that adds buffPercentValue to the receiver's light adjustment percentage whenever
 * DoAttribute runs.
 */
using System.Collections.Generic;
using UnityEngine;

namespace legend.battle.logic
{
	public class B54LightResist : Buff
	{
		public B54LightResist()
		{
		}

		public override void SetTriggerType()
		{
			triggerType = BuffTriggerType.NoTrigger;
			isAttributeBuff = true;
			buffTip = "+光抗";
		}

		/// <summary>
		/// Equivalent to value[AttributePercentageLightAdj] += buffPercentValue on the receiver.
		/// </summary>
		public override void DoAttribute()
		{
			Dictionary<CharAttrType, int> value;
			CharAttrType key;
			(value = buffReceiver.cAttribute.value)[key = CharAttrType.AttributePercentageLightAdj] = value[key] + buffPercentValue;
		}
	}
}
