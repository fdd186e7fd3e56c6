/*
 * Attribute buff that adds buffPercentValue to the receiver's ground adjustment percentage
 * whenever DoAttribute runs.
 */
using System.Collections.Generic;
using UnityEngine;

namespace legend.battle.logic
{
	public class B52EarthResist : Buff
	{
		public B52EarthResist()
		{
		}

		public override void SetTriggerType()
		{
			triggerType = BuffTriggerType.NoTrigger;
			isAttributeBuff = true;
			buffTip = "+地抗";
		}

		/// <summary>
		/// Equivalent to value[AttributePercentageGroundAdj] += buffPercentValue on the receiver.
		/// </summary>
		public override void DoAttribute()
		{
			Dictionary<CharAttrType, int> value;
			CharAttrType key;
			(value = buffReceiver.cAttribute.value)[key = CharAttrType.AttributePercentageGroundAdj] = value[key] + buffPercentValue;
		}
	}
}
