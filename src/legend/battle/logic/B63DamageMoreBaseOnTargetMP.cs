/*
 * Instant buff with an empty tip; it overrides no effect hook here.
 */
using UnityEngine;

namespace legend.battle.logic
{
	public class B63DamageMoreBaseOnTargetMP : Buff
	{
		public B63DamageMoreBaseOnTargetMP()
		{
		}

		public override void SetTriggerType()
		{
			triggerType = BuffTriggerType.Instant;
			buffTip = string.Empty;
		}
	}
}
