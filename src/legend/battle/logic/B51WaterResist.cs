/*
 * Attribute buff that adds buffPercentValue to the receiver's water adjustment percentage whenever
 * DoAttribute runs.
 */
using System.Collections.Generic;
using UnityEngine;

namespace legend.battle.logic
{
	public class B51WaterResist : Buff
	{
		public B51WaterResist()
		{
		}

		public override void SetTriggerType()
		{
			triggerType = BuffTriggerType.NoTrigger;
			isAttributeBuff = true;
			buffTip = "+水抗";
		}

		/// <summary>
		/// Equivalent to value[AttributePercentageWaterAdj] += buffPercentValue on the receiver.
		/// </summary>
		public override void DoAttribute()
		{
			Dictionary<CharAttrType, int> value;
			CharAttrType key;
			(value = buffReceiver.cAttribute.value)[key = CharAttrType.AttributePercentageWaterAdj] = value[key] + buffPercentValue;
		}
	}
}
