/*
 * Attribute buff that sets the receiver's NormalAttackOnly flag whenever DoAttribute runs.
 */
using UnityEngine;

namespace legend.battle.logic
{
	public class B59NormalAttackOnly : Buff
	{
		public B59NormalAttackOnly()
		{
		}

		public override void SetTriggerType()
		{
			triggerType = BuffTriggerType.NoTrigger;
			isAttributeBuff = true;
			buffTip = "沉默";
		}

		public override void DoAttribute()
		{
			buffReceiver.cAttribute.NormalAttackOnly = true;
		}
	}
}
