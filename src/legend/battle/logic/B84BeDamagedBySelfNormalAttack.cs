/*
 * Buff with the NoTrigger type and no effect hook or tip defined in this class.
 */
using g.utils;

namespace legend.battle.logic
{
	public class B84BeDamagedBySelfNormalAttack : Buff
	{
		public B84BeDamagedBySelfNormalAttack () : base()
		{
		}
		override public void SetTriggerType()
		{
			this.triggerType = BuffTriggerType.NoTrigger;
		}

	}
}
