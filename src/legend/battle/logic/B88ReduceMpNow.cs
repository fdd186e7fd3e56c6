/*
 * Drains receiver MP once when applied. A positive buffRangeValue drains that flat amount;
 * otherwise buffPercentValue percent of current MP is drained. The amount actually consumed is
 * shown as "-N" after the action.
 */
using static g.txt.TXTFactory;
using g.utils;

namespace legend.battle.logic
{
	public class B88ReduceMpNow : Buff
	{
		public B88ReduceMpNow () : base()
		{
		}
		override public void SetTriggerType()
		{
			this.triggerType = BuffTriggerType.Instant;
		}
		override public void DoWhenCreated(CharacterResult cr, ActionResult ar, Turn turn)
		{
			base.DoWhenCreated (cr, ar, turn);
			int realReduceMp = 0;
			if (buffRangeValue > 0) {
				realReduceMp = buffReceiver.ConsumeMP (buffRangeValue);
			} else if(buffPercentValue > 0){
				// The percent is taken of current MP, not MaxMP; if both values are zero, nothing
				// is consumed and "-0" is shown.
				realReduceMp = buffReceiver.ConsumeMP (MathHelper.Percentage(buffReceiver.cAttribute.MP, buffPercentValue));
			}
			DoBuffResult doBuffResult = CreateDoBuffResult (buffReceiver, buffReceiver, realReduceMp, cr, true);
			doBuffResult.buff.buffTipApp = "-" + realReduceMp;
			ar.buffResultAfterAction.Add (doBuffResult);
		}
	}
}
