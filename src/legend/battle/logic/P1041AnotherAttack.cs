using fogs.proto.msg;
using System.Collections.Generic;

namespace legend.battle.logic
{
	/// <summary>
	/// A normal attack on a unit that has not yet moved lets the holder strike that unit again at once.
	/// </summary>
	public class P1041AnotherAttack : Buff
	{
		public P1041AnotherAttack ()
		{
		}

		public override void SetTriggerType ()
		{
            triggerType = BuffTriggerType.WhenHitSomeOne;
		}

        public override void DoWhenHitSomeone(CharacterResult cr, ActionResult ar, Turn turn)
        {
            // Only slot 0 attacks trigger this, and only when the unit has not acted this turn.
            if (ar.skill.slotID == 0 && whoIsAttacked.movedThisTurn == false)
            {
                Order hitBackOrder = new Order();
                // The order's actor is whoIsAttacking and its target is whoIsAttacked.
                hitBackOrder.characterID = whoIsAttacking.PosID;
                List<int> targetList = new List<int>();
                targetList.Add(whoIsAttacked.PosID);
                hitBackOrder.targets = targetList;
                hitBackOrder.orderType = OrderType.Hitback;
                // The order is put at the front so the hit-back happens before any other pending
                // order.
                turn.AddOrderAtFront(hitBackOrder);

                CreateAndSendSimpleDoBuffResult(ar, turn, cr);
            }
        }
	}

}
