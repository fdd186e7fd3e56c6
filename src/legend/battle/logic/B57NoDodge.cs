/*
 * Attribute buff that sets the receiver's NoDodge flag whenever DoAttribute runs.
 */
using UnityEngine;

namespace legend.battle.logic
{
	public class B57NoDodge : Buff
	{
		public B57NoDodge()
		{
		}

		public override void SetTriggerType()
		{
			triggerType = BuffTriggerType.NoTrigger;
			isAttributeBuff = true;
			buffTip = "X避";
		}

		public override void DoAttribute()
		{
			buffReceiver.cAttribute.NoDodge = true;
		}
	}
}
