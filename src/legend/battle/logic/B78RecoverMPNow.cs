/*
 * Restores receiver MP once when applied, equal to buffRangeValue percent of MaxMP, computed in
 * fixed-point. The value returned by RecoverMP is what gets reported as an after-hit result.
 */
using g.utils;

namespace legend.battle.logic
{
	//{id=78, name="回魔", description="回复（20%）MP。", buff=1093}
	public class B78RecoverMPNow : Buff
	{
		public B78RecoverMPNow () : base()
		{
		}
		override public void SetTriggerType()
		{
			this.triggerType = BuffTriggerType.Instant;

			this.buffTip = "回魔";
		}
		override public void DoWhenCreated(CharacterResult cr, ActionResult ar, Turn turn)
		{
			base.DoWhenCreated (cr, ar, turn);
			// For example, MaxMP 500 with a range value of 20 gives 500 * 20 / 100 = 100 MP
			// requested, and the cast to int drops any fraction.
			int recoverMP = buffReceiver.RecoverMP ((int)(long)((fix64)(long)buffReceiver.cAttribute.value [CharAttrType.MaxMP] * 
				(fix64)(long)buffRangeValue / (fix64)100f));

			DoBuffResult doBuffResult = CreateDoBuffResult (buffCreator, buffReceiver, recoverMP, cr, true);
			ar.buffResultAfterHitList.Add (doBuffResult);
		}
	}
}
