/*
 * Instant MP drain: on creation the creator drains MP from the receiver, using buffPercentValue as
 * the amount when the receiver is fire element and buffRangeValue otherwise, then queues a loss
 * result on the receiver and a gain result on the creator.
 */
using System;

namespace legend.battle.logic
{
    /// <summary>
    /// 吸取敌方MP
    /// Range value 吸取敌方MP
    /// Percent value 对于火，吸取MP
    /// </summary>
    public class B129DrainMp : Buff
    {
        public B129DrainMp()
            : base()
        {
        }

        public override void SetTriggerType()
        {
            this.triggerType = BuffTriggerType.Instant;
        }

        public override void DoWhenCreated(CharacterResult cr, ActionResult ar, Turn turn)
        {
            base.DoWhenCreated(cr, ar, turn);

            if (this.buffReceiver.cAttribute.Element == CharacterElement.FIRE)
            {
                // buffPercentValue is used here as a plain amount, not as a percentage.
                this.resultValue = this.buffPercentValue;
            }
            else
            {
                this.resultValue = this.buffRangeValue;
            }

            // Both displayed numbers use the requested resultValue, not an amount returned by
            // DrainMPFrom.
            this.buffCreator.DrainMPFrom(this.buffReceiver, this.resultValue);
            DoBuffResult tmpDoBuffResult = CreateDoBuffResult(this.buffCreator, this.buffReceiver, 0, cr, true);
            tmpDoBuffResult.buff.buffTipApp = "-" + this.resultValue;
            ar.buffResultAfterHitList.Add(tmpDoBuffResult);

            tmpDoBuffResult = CreateDoBuffResult(this.buffCreator, this.buffCreator, this.resultValue, cr, true);
            tmpDoBuffResult.buff.buffTipApp = "+" + this.resultValue;
            ar.buffResultAfterHitList.Add(tmpDoBuffResult);
        }
    }
}
