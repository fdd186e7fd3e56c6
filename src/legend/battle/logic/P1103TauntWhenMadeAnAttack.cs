/*
 * Each time the holder hits someone, the struck character gets a Taunt buff created by the
 * attacker. The buff lasts 3 turns and is attached with WhenTurnStart timing. No simple buff
 * result is sent by this buff.
 */
using g = global::g;
using System.Runtime.CompilerServices;

namespace legend.battle.logic
{
	public class P1103TauntWhenMadeAnAttack : global::legend.battle.logic.Buff
	{
		public P1103TauntWhenMadeAnAttack()
		{
		}
		public override void SetTriggerType()
		{
			this.triggerType = global::legend.battle.logic.BuffTriggerType.NoTrigger;
		}
		public override void DoWhenHitSomeone(global::legend.battle.logic.CharacterResult cr, global::legend.battle.logic.ActionResult ar, global::legend.battle.logic.Turn turn)
		{
			int iD = this.buffID;
			global::g.txt.TXTFactory.TXTpassivity table = global::legend.battle.logic.PassivityReader.GetInstance().GetTable(iD);
			global::legend.battle.logic.Buff buff = global::legend.battle.logic.BuffFactory.GetInstance().CreateBuff(global::legend.battle.logic.BuffType.Taunt);
			// The creator is the attacker and the receiver is the struck target, so the Taunt is
			// attached to the target with the holder as its source.
			buff.buffCreator = this.whoIsAttacking;
			buff.buffID = this.buffID;
			buff.buffGeneratorType = global::legend.battle.logic.BuffGeneratorType.PassiveSkillGenerate;
			// The duration is fixed at 3 rather than read from buffRangeValue.
			buff.duration = 3;
			buff.buffTarget = global::legend.battle.logic.BuffTarget.SelectedTarget;
			buff.buffReceiver = this.whoIsAttacked;
			// SetTriggerType runs after the fields are filled and before AddBuffTo.
			buff.SetTriggerType();
			global::legend.battle.logic.BuffFactory.GetInstance().AddBuffTo(buff.buffCreator, buff.buffReceiver, buff, cr, ar, turn, global::legend.battle.logic.BuffTimeType.WhenTurnStart);
		}
	}
}
