/*
 * Before every turn, one random roll picks a single one-turn shield for the receiver. The physical
 * damage reduction uses buffRangeValue and the magic damage reduction uses y. Each is built
 * through BuffFactory and attached at turn start. A simple result is sent after either choice.
 */
using g = global::g;
using System.Runtime.CompilerServices;

namespace legend.battle.logic
{
	public class P1104DoubleShields : global::legend.battle.logic.Buff
	{
		public P1104DoubleShields()
		{
		}
		public override void SetTriggerType()
		{
			this.triggerType = global::legend.battle.logic.BuffTriggerType.EveryTurn;
		}
		public override void DoBeforeTurn(global::legend.battle.logic.CharacterResult cr, global::legend.battle.logic.ActionResult ar, global::legend.battle.logic.Turn turn)
		{
			// The roll comes from the battle manager's generator rather than a local one.
			int num = this.battleManager.GetRandomG().nextInt(0, 100);
			// A roll of 49 picks the physical shield and a roll of 50 picks the magic one. Exactly
			// one of the two is added each turn.
			if (50>num)
			{
				global::legend.battle.logic.Buff buff = global::legend.battle.logic.BuffFactory.GetInstance().CreateBuff(global::legend.battle.logic.BuffType.DefenderPhysicalDamageReduce);
				buff.buffCreator = this.buffReceiver;
				buff.buffReceiver = this.buffReceiver;
				buff.buffID = this.buffID;
				buff.buffGeneratorType = global::legend.battle.logic.BuffGeneratorType.PassiveSkillGenerate;
				// A duration of 1 makes each shield cover a single turn, and the roll is made
				// again before the next.
				buff.duration = 1;
				// The physical shield's strength comes from buffRangeValue.
				buff.buffRangeValue = this.buffRangeValue;
				buff.buffTarget = global::legend.battle.logic.BuffTarget.Self;
				buff.SetTriggerType();
				global::legend.battle.logic.BuffFactory.GetInstance().AddBuffTo(buff.buffCreator, buff.buffReceiver, buff, cr, ar, turn, global::legend.battle.logic.BuffTimeType.WhenTurnStart);
			}
			else
			{
				global::legend.battle.logic.Buff buff = global::legend.battle.logic.BuffFactory.GetInstance().CreateBuff(global::legend.battle.logic.BuffType.DefenderMagicDamageReduce);
				buff.buffCreator = this.buffReceiver;
				buff.buffReceiver = this.buffReceiver;
				buff.buffID = this.buffID;
				buff.buffGeneratorType = global::legend.battle.logic.BuffGeneratorType.PassiveSkillGenerate;
				buff.duration = 1;
				// The magic shield's strength comes from y, so the two shields can differ in size.
				buff.buffRangeValue = this.y;
				buff.buffTarget = global::legend.battle.logic.BuffTarget.Self;
				buff.SetTriggerType();
				global::legend.battle.logic.BuffFactory.GetInstance().AddBuffTo(buff.buffCreator, buff.buffReceiver, buff, cr, ar, turn, global::legend.battle.logic.BuffTimeType.WhenTurnStart);
			}
			// Sent every turn, whichever shield was chosen.
			this.CreateAndSendSimpleDoBuffResult(ar, turn, cr);
		}
	}
}
