/*
 * Sets NoTrigger and a tip text, and overrides no effect hook, so this class runs no effect of its
 * own.
 */
namespace legend.battle.logic
{
	public class B30ResistAbnormalBuff : Buff
	{
		public B30ResistAbnormalBuff()
		{
		}

		public override void SetTriggerType()
		{
			triggerType = BuffTriggerType.NoTrigger;
			buffTip = "免异";
		}
	}
}
