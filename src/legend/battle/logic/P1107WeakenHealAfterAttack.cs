/*
 * After each hit, a passive-generated buff from CreatePassiveGeneratedBuff(1) is attached to the
 * struck target with the attacker as creator. It is added with AfterAction timing, and a simple
 * result is sent.
 */
using g = global::g;
using System.Runtime.CompilerServices;

namespace legend.battle.logic
{
	public class P1107WeakenHealAfterAttack : global::legend.battle.logic.Buff
	{
		public P1107WeakenHealAfterAttack()
		{
		}
		public override void SetTriggerType()
		{
			this.triggerType = global::legend.battle.logic.BuffTriggerType.NoTrigger;
		}
		public override void DoWhenHitSomeone(global::legend.battle.logic.CharacterResult cr, global::legend.battle.logic.ActionResult ar, global::legend.battle.logic.Turn turn)
		{
			// The argument 1 is passed unchanged. Creator and receiver are then set here before
			// the buff is attached.
			global::legend.battle.logic.Buff buff = this.CreatePassiveGeneratedBuff(1);
			buff.buffCreator = this.whoIsAttacking;
			buff.buffReceiver = this.whoIsAttacked;
			global::legend.battle.logic.BuffFactory.GetInstance().AddBuffTo(buff.buffCreator, buff.buffReceiver, buff, cr, ar, turn, global::legend.battle.logic.BuffTimeType.AfterAction);
			// Sent after every hit, as each hit attaches a new buff.
			this.CreateAndSendSimpleDoBuffResult(ar, turn, cr);
		}
	}
}
