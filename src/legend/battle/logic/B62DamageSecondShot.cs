/*
 * Instant follow-up hit that deals a percentage of the current skill's simulated damage plus a
 * flat buffRangeValue, and records it as the action's second attack.
 */
using UnityEngine;

namespace legend.battle.logic
{
	public class B62DamageSecondShot : Buff
	{
		public B62DamageSecondShot()
		{
		}

		public override void SetTriggerType()
		{
			triggerType = BuffTriggerType.Instant;
			buffTip = "飓风";
		}

		public override void DoWhenCreated(CharacterResult cr, ActionResult ar, Turn turn)
		{
			base.DoWhenCreated(cr, ar, turn);
			buffAttackAttributeType = (AttributeType)ar.skill.skillTable.attrribute;
			// The element and the simulated damage both come from ar.skill, so the second shot
			// follows the skill just used.
			int damage = MathHelper.Percentage(buffCreator.GetSimulateDamage(buffReceiver, ar.skill), buffPercentValue) + buffRangeValue;
			buffCreator.BuffAttack(buffReceiver, damage, ar, turn, buffAttackAttributeType);
			DoBuffResult doBuffResult = CreateDoBuffResult(buffCreator, buffReceiver, damage, cr, true);
			doBuffResult.isDead = buffReceiver.IsDead;
			ar.buffResultAfterHitList.Add(doBuffResult);
			ar.SecondAttack = doBuffResult;
		}
	}
}
