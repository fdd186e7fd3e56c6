/*
 * Passive whose only override is SetTriggerType, which sets NoTrigger. It adds no effect of its
 * own.
 */
using g = global::g;
using System.Runtime.CompilerServices;

namespace legend.battle.logic
{
	public class P1097MPRecoverUpWhenEnemiesFewer : global::legend.battle.logic.Buff
	{
		public P1097MPRecoverUpWhenEnemiesFewer()
		{
		}
		public override void SetTriggerType()
		{
			this.triggerType = global::legend.battle.logic.BuffTriggerType.NoTrigger;
		}
	}
}
