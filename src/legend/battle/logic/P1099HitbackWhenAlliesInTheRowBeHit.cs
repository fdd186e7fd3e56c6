/*
 * When the buff is created, sign data is placed on each living character in the creator's row,
 * other than the creator. When a marked character is hit by an Attack order, a Hitback order from
 * the creator against the attacker is queued at the front. lastAR limits this to one hitback per
 * action result.
 */
using System.Collections.Generic;
using System.Linq;
using g = global::g;
using System.Runtime.CompilerServices;

namespace legend.battle.logic
{
	public class P1099HitbackWhenAlliesInTheRowBeHit : global::legend.battle.logic.Buff
	{
		/// <summary>
		/// The last action result that produced a hitback. It blocks duplicates from the same
		/// action.
		/// </summary>
		public ActionResult lastAR;
		public P1099HitbackWhenAlliesInTheRowBeHit()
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
				// The row is PosID/3 with integer division. Example: creator PosID 4 is row 1, so
				// living characters at 3 and 5 are marked. Characters dead at creation time are
				// not marked.
				if (!current.IsDead && current.PosID/3 == this.buffCreator.PosID/3 && current.PosID!=this.buffCreator.PosID)
				{
					this.CreateBuffSignDataOn(current);
				}
			}
		}
		public override void DoBuffSignDataDamageAttributeBuffAsDefender(global::legend.battle.logic.CharacterAttribute attackerAttr, global::legend.battle.logic.CharacterAttribute defenderAttr, global::legend.battle.logic.ActionResult ar, global::legend.battle.logic.BuffSignData data, global::legend.battle.logic.Turn turn, fix64 sumLimit)
		{
			if (this.lastAR!=ar)
			{
				global::legend.battle.logic.Character character = this.battleManager.GetCharacter(attackerAttr.posID);
				// No hitback if the attacker or the creator is dead.
				if (character.IsDead || this.buffCreator.IsDead)
				{
					return;
				}
				// Only Attack orders qualify. Other order types leave lastAR unchanged, so a later
				// qualifying call can still fire.
				if (ar.order.orderType == global::OrderType.Attack)
				{
					global::legend.battle.logic.Order order = new global::legend.battle.logic.Order();
					order.characterID = this.buffCreator.PosID;
					List<int> list = new List<int>();
					list.Add(character.PosID);
					order.targets = list;
					order.orderType = global::OrderType.Hitback;
					turn.AddOrderAtFront(order);
					// passiveBuffCreatedFrom links the order back to this buff.
					order.passiveBuffCreatedFrom = this;
					// lastAR is set only after an order is queued.
					this.lastAR = ar;
				}
			}
		}
	}
}
