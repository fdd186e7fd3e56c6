/*
 * Instant lifesteal: on creation, heals the receiver by a percentage of the hit's damage and posts
 * the healed amount after the hit.
 */
using UnityEngine;

namespace legend.battle.logic
{
	public class B42DrainHPByDamagePercent : Buff
	{
		public B42DrainHPByDamagePercent()
		{
		}

		public override void SetTriggerType()
		{
			triggerType = BuffTriggerType.Instant;
			buffTip = "吸血";
		}

		public override void DoWhenCreated(CharacterResult cr, ActionResult ar, Turn turn)
		{
			base.DoWhenCreated(cr, ar, turn);
			int num = MathHelper.Percentage(cr.damage, buffPercentValue);
			// num is replaced by Heal's return, so the "+" tip shows what Heal reported, not the
			// raw percentage; cr must be non-null because cr.damage is read.
			num = buffCreator.Heal(buffReceiver, num, ar, cr, turn);
			DoBuffResult doBuffResult = CreateDoBuffResult(buffCreator, buffReceiver, num, cr, true);
			doBuffResult.buff.buffTipApp = "+" + num;
			ar.buffResultAfterHitList.Add(doBuffResult);
		}
	}
}
