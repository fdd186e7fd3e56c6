/*
 * Instant buff that runs DotAttack on the receiver with buffRangeValue and logs the returned
 * amount after the hit.
 */
using UnityEngine;

namespace legend.battle.logic
{
	public class B65DamageHP : Buff
	{
		public B65DamageHP()
		{
		}

		public override void SetTriggerType()
		{
			triggerType = BuffTriggerType.Instant;
		}

		public override void DoWhenCreated(CharacterResult cr, ActionResult ar, Turn turn)
		{
			base.DoWhenCreated(cr, ar, turn);
			int num = buffCreator.DotAttack(buffReceiver, buffRangeValue, ar, cr, turn);
			DoBuffResult doBuffResult = CreateDoBuffResult(buffCreator, buffReceiver, num, cr, true);
			// The tip shows DotAttack's return, and isDead is read after the hit.
			doBuffResult.buff.buffTipApp = "-" + num;
			doBuffResult.isDead = buffReceiver.IsDead;
			ar.buffResultAfterHitList.Add(doBuffResult);
		}
	}
}
