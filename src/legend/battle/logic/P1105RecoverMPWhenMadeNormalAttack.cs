/*
 * When the holder hits with a skill whose slotID is 0, the attacker recovers buffRangeValue MP. A
 * result is queued after the hit, but no simple buff result is sent.
 */
using g = global::g;
using System.Runtime.CompilerServices;

namespace legend.battle.logic
{
	public class P1105RecoverMPWhenMadeNormalAttack : global::legend.battle.logic.Buff
	{
		public P1105RecoverMPWhenMadeNormalAttack()
		{
		}
		public override void SetTriggerType()
		{
			this.triggerType = global::legend.battle.logic.BuffTriggerType.NoTrigger;
		}
		public override void DoWhenHitSomeone(global::legend.battle.logic.CharacterResult cr, global::legend.battle.logic.ActionResult ar, global::legend.battle.logic.Turn turn)
		{
			// Only slot 0 actions restore MP. Other slots do nothing here.
			if (ar.skill.slotID == 0)
			{
				this.whoIsAttacking.RecoverMP(this.buffRangeValue);
				// The result shows buffRangeValue as the amount, the value passed to RecoverMP.
				global::legend.battle.logic.DoBuffResult doBuffResult = this.CreateDoBuffResult(this.whoIsAttacking, this.whoIsAttacking, this.buffRangeValue, cr, true);
				// isDead reflects the attacker's own state, not the target's.
				doBuffResult.isDead = this.whoIsAttacking.IsDead;
				ar.buffResultAfterHitList.Add(doBuffResult);
			}
		}
	}
}
