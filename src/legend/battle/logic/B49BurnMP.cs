/*
 * Instant buff that makes the receiver consume buffRangeValue MP. The amount ConsumeMP returns is
 * logged after the hit.
 */
using UnityEngine;

namespace legend.battle.logic
{
	public class B49BurnMP : Buff
	{
		public B49BurnMP()
		{
		}

		public override void SetTriggerType()
		{
			triggerType = BuffTriggerType.Instant;
			buffTip = "烧蓝";
		}

		public override void DoWhenCreated(CharacterResult cr, ActionResult ar, Turn turn)
		{
			base.DoWhenCreated(cr, ar, turn);
			int num = buffReceiver.ConsumeMP(buffRangeValue);
			DoBuffResult item = CreateDoBuffResult(buffCreator, buffReceiver, num, cr, true);
			ar.buffResultAfterHitList.Add(item);
		}
	}
}
