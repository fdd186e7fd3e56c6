/*
 * Runs before every turn, but only turn 1 does anything. On that turn the receiver gets an
 * AttUpPercent buff with percent y and duration buffRangeValue minus one, attached at turn start,
 * and a simple result is sent.
 */
using g = global::g;
using System.Runtime.CompilerServices;

namespace legend.battle.logic
{
	public class P1089AttackUpForFirst3Turns : global::legend.battle.logic.Buff
	{
		public P1089AttackUpForFirst3Turns()
		{
		}
		public override void SetTriggerType()
		{
			this.triggerType = global::legend.battle.logic.BuffTriggerType.EveryTurn;
			// presentAddBuffWhenTurnStart is set alongside the EveryTurn trigger that makes
			// DoBeforeTurn run each turn.
			this.presentAddBuffWhenTurnStart = true;
		}
		public override void DoBeforeTurn(global::legend.battle.logic.CharacterResult cr, global::legend.battle.logic.ActionResult ar, global::legend.battle.logic.Turn turn)
		{
			// Every turn except turnID 1 returns at once, so only turn 1 adds the buff.
			if (turn.turnID!=1)
			{
				return;
			}
			global::legend.battle.logic.Buff buff = global::legend.battle.logic.BuffFactory.GetInstance().CreateBuff(global::legend.battle.logic.BuffType.AttUpPercent);
			buff.buffCreator = this.buffCreator;
			buff.buffReceiver = this.buffReceiver;
			buff.buffID = this.buffID;
			buff.buffGeneratorType = global::legend.battle.logic.BuffGeneratorType.PassiveSkillGenerate;
			// Example: buffRangeValue 3 gives a duration of 2.
			buff.duration = this.buffRangeValue-1;
			// y supplies the attack percent, while buffRangeValue supplies the length.
			buff.buffPercentValue = this.y;
			buff.buffTarget = global::legend.battle.logic.BuffTarget.SelectedTarget;
			buff.selfBuffJustAdded = false;
			buff.SetTriggerType();
			global::legend.battle.logic.BuffFactory.GetInstance().AddBuffTo(buff.buffCreator, buff.buffReceiver, buff, cr, ar, turn, global::legend.battle.logic.BuffTimeType.WhenTurnStart);
			this.CreateAndSendSimpleDoBuffResult(ar, turn, cr);
		}
	}
}
