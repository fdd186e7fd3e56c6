/*
 * When the holder is killed, every living character on the attacker's team gets a newly built
 * Posion buff. Its strength comes from buff table row 11, and its duration is this buff's turns.
 * Each new buff goes through BuffFactory.AddBuffTo with AfterAction timing.
 */
using System.Collections.Generic;
using g = global::g;
using System.Runtime.CompilerServices;

namespace legend.battle.logic
{
	public class P1079PosionThemAllWhenBeKilled : global::legend.battle.logic.Buff
	{
		public P1079PosionThemAllWhenBeKilled()
		{
		}
		public override void SetTriggerType()
		{
			this.triggerType = global::legend.battle.logic.BuffTriggerType.NoTrigger;
		}
		public override void DoWhenBeKilled(global::legend.battle.logic.CharacterResult cr, global::legend.battle.logic.ActionResult ar, global::legend.battle.logic.Turn turn)
		{
			List<global::legend.battle.logic.Character> characterList = this.battleManager.GetCharacterList();
			foreach (global::legend.battle.logic.Character current in characterList)
			{
				// Dead characters are skipped. The team test uses whoIsAttacking, so the buff
				// lands on the killer's side, not the holder's.
				if (!current.IsDead && current.IsSameTeam(this.whoIsAttacking))
				{
					global::legend.battle.logic.Buff buff = global::legend.battle.logic.BuffFactory.GetInstance().CreateBuff(global::legend.battle.logic.BuffType.Posion);
					global::g.txt.TXTFactory.TXTbuff table = global::legend.battle.logic.BuffReader.GetInstance().GetTable(11);
					buff.buffRangeValue = table.range_value;
					buff.buffPercentValue = table.per_value;
					// Creator and receiver are both the affected character, so the buff is
					// attached as if that character applied it to itself.
					buff.buffCreator = current;
					buff.buffReceiver = current;
					buff.buffID = this.buffID;
					buff.buffGeneratorType = global::legend.battle.logic.BuffGeneratorType.PassiveSkillGenerate;
					buff.duration = this.turns;
					buff.buffTarget = global::legend.battle.logic.BuffTarget.SelectedTarget;
					// SetTriggerType runs after all fields are filled and before AddBuffTo, so the
					// buff has its trigger type when it is attached.
					buff.SetTriggerType();
					global::legend.battle.logic.BuffFactory.GetInstance().AddBuffTo(buff.buffCreator, buff.buffReceiver, buff, cr, ar, turn, global::legend.battle.logic.BuffTimeType.AfterAction);
				}
			}
		}
	}
}
