/*
 * Attribute buff with no trigger; only its flags and tip are set here.
 */
using UnityEngine;

namespace legend.battle.logic
{
	public class B37Freeze : Buff
	{
		public B37Freeze()
		{
		}

		public override void SetTriggerType()
		{
			triggerType = BuffTriggerType.NoTrigger;
			isAttributeBuff = true;
			buffTip = "冻结";
		}
	}
}
