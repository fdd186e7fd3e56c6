/*
 * Sets only a NoTrigger type and overrides no hook.
 */
using fogs.proto.msg;

namespace legend.battle.logic
{
	public class P1043LuckyOnePointHpLeftWhenDying : Buff
	{
		public P1043LuckyOnePointHpLeftWhenDying ()
		{
		}

		public override void SetTriggerType ()
		{
            triggerType = BuffTriggerType.NoTrigger;
		}
	}
}
