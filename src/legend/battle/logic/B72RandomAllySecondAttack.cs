/*
 * When applied, it picks a random ally of the creator and queues a Hitback order for that ally
 * against the receiver. The order goes at the front of the turn, so it is taken next. Nothing is
 * queued if the receiver is already dead or no ally is returned.
 */
using System.Collections.Generic;

namespace legend.battle.logic
{
	//{id=72, name="伴生羽翅", description="随机一个我方角色再次行动并且攻击对方。", buff=1091}
	public class B72RandomAllySecondAttack : Buff
	{
		public B72RandomAllySecondAttack () : base()
		{
		}
		override public void SetTriggerType()
		{
			this.triggerType = BuffTriggerType.Instant;
		}
		override public void DoWhenCreated(CharacterResult cr, ActionResult ar, Turn turn)
		{
			base.DoWhenCreated (cr, ar, turn);
			if(buffReceiver.IsDead) {
				return;
			}
			// A null result means no ally could be picked, and the buff then has no effect.
			Character character = buffCreator.GetAllyCharacterRandom();
			if(character != null) {
				Order order = new Order();
				order.characterID = character.PosID;
				List<int> targetList = new List<int>();
				targetList.Add(buffReceiver.PosID);
				order.targets = targetList;
				order.orderType = OrderType.Hitback;
				turn.AddOrderAtFront(order);
			}
		}
	}
}
