/*
 * Life drain: after each hit, the attacker is healed by buffRangeValue percent of the damage
 * dealt. The heal shows as a '+' tip in the after-hit results.
 */
using g = global::g;
using System.Runtime.CompilerServices;

namespace legend.battle.logic
{
	public class P1085DrainHPWhenDoNormalAttack : global::legend.battle.logic.Buff
	{
		public P1085DrainHPWhenDoNormalAttack()
		{
		}
		public override void SetTriggerType()
		{
			this.triggerType = global::legend.battle.logic.BuffTriggerType.NoTrigger;
		}
		public override void DoWhenHitSomeone(global::legend.battle.logic.CharacterResult cr, global::legend.battle.logic.ActionResult ar, global::legend.battle.logic.Turn turn)
		{
			// Example: cr.damage 300 and buffRangeValue 10 ask for a 30 HP heal.
			int num = (int)(long)((fix64)(long)cr.damage*(fix64)(long)this.buffRangeValue/(fix64)100L);
			// num is replaced by the value Heal returns, so the tip and result show the amount
			// Heal reports, not the amount requested.
			num = this.whoIsAttacking.Heal(this.whoIsAttacking, num, ar, cr, turn);
			this.CreateAndSendSimpleDoBuffResult(ar, turn, cr);
			global::legend.battle.logic.DoBuffResult doBuffResult = this.CreateDoBuffResult(this.whoIsAttacking, this.whoIsAttacking, num, cr, true);
			doBuffResult.buff.buffTipApp = "+" + num;
			// The result goes in buffResultAfterHitList, next to the simple result sent just
			// above.
			ar.buffResultAfterHitList.Add(doBuffResult);
		}
	}
}
