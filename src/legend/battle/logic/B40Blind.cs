/*
 * Attribute buff that lowers the receiver's Physical attribute by buffPercentValue whenever
 * DoAttribute runs.
 */
using System.Collections.Generic;
using UnityEngine;

namespace legend.battle.logic
{
	public class B40Blind : Buff
	{
		public B40Blind()
		{
		}

		public override void SetTriggerType()
		{
			triggerType = BuffTriggerType.NoTrigger;
			isAttributeBuff = true;
			buffTip = "盲";
		}

		/// <summary>
		/// The tuple-style line below is a plain value[Physical] -= buffPercentValue, and nothing
		/// here stops the result going negative.
		/// </summary>
		public override void DoAttribute()
		{
			Dictionary<CharAttrType, int> value;
			CharAttrType key;
			(value = buffReceiver.cAttribute.value)[key = CharAttrType.Physical] = value[key] - buffPercentValue;
		}
	}
}
