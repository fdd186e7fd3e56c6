/*
 * Attribute buff that sets the receiver's MPRecovery to buffPercentValue percent of its base
 * MPRecovery.
 */
using g.utils;

namespace legend.battle.logic
{
	//{id=83, name="MP回复减少", description="自身每回合所恢复的MP减少。", buff=1111}
	public class B83LessMpRecover : Buff
	{
		public B83LessMpRecover () : base()
		{
		}
		override public void SetTriggerType()
		{
			this.triggerType = BuffTriggerType.NoTrigger;
			this.buffTip = "寒冷";
			this.isAttributeBuff = true;
		}
		override public void DoAttribute() 
		{
			// Reading baseValue rather than value makes repeated applications give the same
			// result; a percent of 50 halves recovery and 100 leaves it unchanged.
			buffReceiver.cAttribute.value[CharAttrType.MPRecovery] = MathHelper.Percentage(
				buffReceiver.cAttribute.baseValue[CharAttrType.MPRecovery],
				buffPercentValue);
		}

	}
}
