/*
 * Attribute buff that lowers the receiver's RecoveryFactor by buffPercentValue and never lets it
 * go below zero.
 */
using g.utils;

namespace legend.battle.logic
{
	//{id=80, name="残（仿《神·雕》杨过）", description="被治疗效果降低（30）%。", buff=1098}
	public class B80WeakenHeal : Buff
	{
		public B80WeakenHeal () : base()
		{
		}
		override public void SetTriggerType()
		{
			this.triggerType = BuffTriggerType.NoTrigger;
			this.isAttributeBuff = true;

			this.buffTip = "残";
		}
		override public void DoAttribute()
		{
			// For example, a factor of 100 with percent 30 becomes 70, while a factor of 20 would
			// drop to -10 and is clamped to 0 below.
			buffReceiver.cAttribute.value [CharAttrType.RecoveryFactor] -= buffPercentValue;
			if (buffReceiver.cAttribute.value [CharAttrType.RecoveryFactor] < 0) {
				buffReceiver.cAttribute.value [CharAttrType.RecoveryFactor] = 0;
			}
		}
	}
}
