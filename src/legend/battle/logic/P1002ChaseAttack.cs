
/*
 * When the holder kills someone, this queues a Hitback order at the front of the turn. The order
 * uses slot-0 and targets the enemy with the lowest HP. It fires at most once per action and only
 * if the attacker is still alive.
 */
namespace legend.battle.logic
{
	//{id=1002, name="追击", description="击倒敌人时，攻击对方最少HP值的敌方目标。", buff=1614}
	public class P1002ChaseAttack : Buff
	{
		/// <summary>
		/// Remembers the action that last triggered a chase, so several kills in one action still
		/// produce only one extra attack.
		/// </summary>
		protected ActionResult killsAr;

		public P1002ChaseAttack () : base()
		{
		}
		override public void SetTriggerType ()
		{
			this.triggerType = BuffTriggerType.WhenKillSomeOne;
		}
		override public void DoWhenKillSomeone (CharacterResult cr, ActionResult ar, Turn turn)
		{
			if (whoIsAttacking.IsDead || killsAr == ar) {
				return;
			}
			Order order = new Order ();
			order.characterID = whoIsAttacking.PosID;
			order.skillSlotID = 0;
			// The skill is taken from buffCreator, and its GetMinHpEnemy picks the target list for
			// the attacker's position.
			Skill skill = buffCreator.GetSkillBySlot(order.skillSlotID, buffCreator.isMirroring);
			order.targets = skill.GetMinHpEnemy(order.characterID);
			order.orderType = OrderType.Hitback;
			turn.AddOrderAtFront (order);
			order.passiveBuffCreatedFrom = this;
			killsAr = ar;
		}
	}
}
