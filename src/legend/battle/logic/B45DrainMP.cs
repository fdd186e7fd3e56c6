/*
 * Instant buff that has the creator drain a flat buffRangeValue of MP from the receiver and logs
 * it after the hit.
 */
using UnityEngine;

namespace legend.battle.logic
{
	public class B45DrainMP : Buff
	{
		public B45DrainMP()
		{
		}

		public override void SetTriggerType()
		{
			triggerType = BuffTriggerType.Instant;
			buffTip = "吸魔";
		}

		public override void DoWhenCreated(CharacterResult cr, ActionResult ar, Turn turn)
		{
			base.DoWhenCreated(cr, ar, turn);
			// The logged value is always buffRangeValue, since nothing DrainMPFrom returns is read
			// back.
			this.resultValue = buffRangeValue;
			buffCreator.DrainMPFrom(buffReceiver, base.resultValue);
			DoBuffResult item = base.CreateDoBuffResult(buffCreator, buffReceiver, base.resultValue, cr, true);
			ar.buffResultAfterHitList.Add(item);
		}
	}
}
