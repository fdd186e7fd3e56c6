/*
 * Counter-attack passive. Whenever the holder is attacked, whether the hit lands or misses, it
 * queues a Hitback order from the holder against the attacker at the front of the turn. No order
 * is queued if either side is dead, the two are on the same team, the holder cannot move, or a
 * counter was already queued for this same action.
 */
using System.Collections.Generic;

namespace legend.battle.logic
{
	//{id=1001, name="以牙还牙", description="受到一次物理攻击时，立刻反击对手（单次）。", buff=1608}
	public class P1001HitBack : Buff
	{
		/// <summary>
		/// Remembers the action that last caused a counter, so one action yields at most one
		/// counter.
		/// </summary>
		protected ActionResult hitbackAR;

		public P1001HitBack () : base()
		{
		}

		override public void SetTriggerType ()
		{
			this.triggerType = BuffTriggerType.WhenBeHit;
		}
		/// <summary>
		/// This is left empty so the work happens in the no-matter-miss hook, which lets misses
		/// trigger counters too.
		/// </summary>
		override public void DoWhenBeHit (CharacterResult cr, ActionResult ar, Turn turn)
		{
		}
		override public void DoWhenBeHitNoMatterMissOrNot (CharacterResult cr, ActionResult ar, Turn turn)
		{
			if (whoIsAttacked.IsDead || whoIsAttacking.IsDead 
				|| whoIsAttacked.IsSameTeam (whoIsAttacking) 
				|| whoIsAttacked.HasCanNotMoveBuff () || hitbackAR == ar) {
				return;
			}
			Order order = new Order ();
			order.characterID = whoIsAttacked.PosID;
			List<int> targetList = new List<int> ();
			targetList.Add (whoIsAttacking.PosID);
			order.targets = targetList;
			order.orderType = OrderType.Hitback;
			turn.AddOrderAtFront (order);
			// Tagging the order with this buff links the counter back to the passive that created
			// it.
			order.passiveBuffCreatedFrom = this;
			hitbackAR = ar;
		}
	}
}
