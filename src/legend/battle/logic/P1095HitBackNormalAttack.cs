/*
 * When the holder is hit by an action whose skill slotID is 0, a Hitback order from the holder
 * aimed at the attacker is placed at the front of the turn's orders.
 */
using System.Collections.Generic;
using System.Linq;
using g = global::g;
using System.Runtime.CompilerServices;

namespace legend.battle.logic
{
	public class P1095HitBackNormalAttack : global::legend.battle.logic.Buff
	{
		public P1095HitBackNormalAttack()
		{
		}
		public override void SetTriggerType()
		{
			this.triggerType = global::legend.battle.logic.BuffTriggerType.NoTrigger;
		}
		public override void DoWhenBeHit(global::legend.battle.logic.CharacterResult cr, global::legend.battle.logic.ActionResult ar, global::legend.battle.logic.Turn turn)
		{
			// Only slot 0 actions qualify. Any other slot does not trigger a hitback.
			if (ar.skill.slotID == 0)
			{
				int iD = this.buffID;
				global::g.txt.TXTFactory.TXTpassivity table = global::legend.battle.logic.PassivityReader.GetInstance().GetTable(iD);
				global::legend.battle.logic.Order order = new global::legend.battle.logic.Order();
				// The order's actor is the struck holder, and its single target is the attacker's
				// position.
				order.characterID = this.whoIsAttacked.PosID;
				List<int> list = new List<int>();
				list.Add(this.whoIsAttacking.PosID);
				order.targets = list;
				order.orderType = global::OrderType.Hitback;
				// The order is inserted with AddOrderAtFront rather than being appended at the
				// end. No buff result is sent here.
				turn.AddOrderAtFront(order);
			}
		}
	}
}
