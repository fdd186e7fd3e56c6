/*
 * When the buff is created, every character on the receiver's team gets an AttUpPercent buff. The
 * source buff's creator and ID are carried over, and the duration is buffRangeValue. Each buff is
 * attached with AfterAction timing.
 */
using System.Collections.Generic;
using g = global::g;
using System.Runtime.CompilerServices;

namespace legend.battle.logic
{
	public class P1088AllAllisAttackUpForFirst3Turns : global::legend.battle.logic.Buff
	{
		public P1088AllAllisAttackUpForFirst3Turns()
		{
		}
		public override void SetTriggerType()
		{
			this.triggerType = global::legend.battle.logic.BuffTriggerType.NoTrigger;
		}
		public override void DoWhenCreated(global::legend.battle.logic.CharacterResult cr, global::legend.battle.logic.ActionResult ar, global::legend.battle.logic.Turn turn)
		{
			base.DoWhenCreated(cr, ar, turn);
			List<global::legend.battle.logic.Character> characterList = this.battleManager.GetCharacterList();
			foreach (global::legend.battle.logic.Character current in characterList)
			{
				// Team membership is the only test. Whether a character is alive is not checked in
				// this loop.
				if (current.IsSameTeam(this.buffReceiver))
				{
					global::legend.battle.logic.Buff buff = global::legend.battle.logic.BuffFactory.GetInstance().CreateBuff(global::legend.battle.logic.BuffType.AttUpPercent);
					// The creator stays this buff's creator for every ally, not the ally that
					// receives the buff.
					buff.buffCreator = this.buffCreator;
					buff.buffReceiver = current;
					buff.buffID = this.buffID;
					buff.buffGeneratorType = global::legend.battle.logic.BuffGeneratorType.PassiveSkillGenerate;
					// buffRangeValue sets the number of turns here, not a percentage. No percent
					// value is assigned to the new buff in this method.
					buff.duration = this.buffRangeValue;
					buff.buffTarget = global::legend.battle.logic.BuffTarget.SelectedTarget;
					buff.SetTriggerType();
					global::legend.battle.logic.BuffFactory.GetInstance().AddBuffTo(buff.buffCreator, buff.buffReceiver, buff, cr, ar, turn, global::legend.battle.logic.BuffTimeType.AfterAction);
				}
			}
		}
	}
}
