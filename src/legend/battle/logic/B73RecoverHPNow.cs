/*
 * Heals the receiver once when applied and records the amount actually healed as an after-hit
 * result. A positive buffRangeValue heals that flat amount. Otherwise the heal is buffPercentValue
 * percent of the receiver's MaxHP.
 */
using g.utils;

namespace legend.battle.logic
{
	//{id=73, name="立刻治疗", description="立刻回复30%HP。", buff=1085}
	public class B73RecoverHPNow : Buff
	{
		public B73RecoverHPNow () : base()
		{
		}
		override public void SetTriggerType()
		{
			this.triggerType = BuffTriggerType.Instant;

			this.buffTip = "立刻治疗";
		}
		override public void DoWhenCreated(CharacterResult cr, ActionResult ar, Turn turn)
		{
			base.DoWhenCreated (cr, ar, turn);
			int recoverHP = 0;
			if (buffRangeValue > 0) {
				recoverHP = buffCreator.Heal (buffReceiver, buffRangeValue, ar, cr, turn);
			} else {
				// This percent path is taken whenever buffRangeValue is zero or negative.
				recoverHP = buffCreator.Heal (buffReceiver, MathHelper.Percentage (buffReceiver.cAttribute.value [CharAttrType.MaxHP], buffPercentValue), ar, cr, turn);
			}
			DoBuffResult doBuffResult = CreateDoBuffResult (buffCreator, buffReceiver, recoverHP, cr, true);
			ar.buffResultAfterHitList.Add (doBuffResult);
		}
	}
}
