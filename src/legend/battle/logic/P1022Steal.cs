/*
 * Sets only a NoTrigger type and overrides no hook.
 */
using UnityEngine;
using fogs.proto.msg;

namespace legend.battle.logic
{
	public class P1022Steal : Buff
	{
		public P1022Steal ()
		{
		}

		public override void SetTriggerType ()
		{
            triggerType = BuffTriggerType.NoTrigger; 
		}
	}
}
