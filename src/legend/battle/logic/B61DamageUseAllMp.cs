/*
 * Instant buff with no tip and no effect hook of its own here.
 */
using UnityEngine;

namespace legend.battle.logic
{
	public class B61DamageUseAllMp : Buff
	{
		public B61DamageUseAllMp()
		{
		}

		public override void SetTriggerType()
		{
			triggerType = BuffTriggerType.Instant;
		}
	}
}
