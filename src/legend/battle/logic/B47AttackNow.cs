/*
 * Instant buff that queues an extra attack as a child order of the current action. For Self, the
 * acting character hits back at targets from the receiver's slot-0 skill. For RandomOtherWolf, an
 * ally whose type code is 49 to 56 hits buffThirdTarget. For any other target, the receiver
 * attacks buffThirdTarget with an Athena order that points back to this buff.
 */
using System.Collections.Generic;
using static g.txt.TXTFactory;

using UnityEngine;

namespace legend.battle.logic
{
	public class B47AttackNow : Buff
	{
		public B47AttackNow()
		{
		}

		public override void SetTriggerType()
		{
			triggerType = BuffTriggerType.Instant;
			buffTip = "立刻攻击";
		}

		public override void DoWhenCreated(CharacterResult cr, ActionResult ar, Turn turn)
		{
			base.DoWhenCreated(cr, ar, turn);
			Order order = new Order();
			if (buffTarget == BuffTarget.Self)
			{
				order.characterID = ar.characterID;
			}
			else
			{
				if (buffTarget == BuffTarget.RandomOtherWolf)
				{
					order.characterID = ar.characterID;
					List<Character> characterList = battleManager.GetCharacterList();
					order.characterID = -1;
					// There is no break, so the last qualifying character in list order is picked
					// and buffReceiver is repointed to it. If none qualifies, characterID stays -1
					// and no order is built.
					foreach (Character current in characterList)
					{
						int num = (int)current.cType;
						if (!current.IsDead && current.IsSameTeam(buffCreator) && current.PosID != buffCreator.PosID && num >= 49 && num <= 56)
						{
							order.characterID = current.PosID;
							buffReceiver = current;
						}
					}
				}
				else
				{
					order.characterID = buffReceiver.PosID;
				}
			}
			if (order.characterID >= 0)
			{
				order.skillSlotID = 0;
				Skill skillBySlot = buffReceiver.GetSkillBySlot(order.skillSlotID, buffReceiver.isMirroring);
				List<int> list = new List<int>();
				if (buffTarget == BuffTarget.Self)
				{
					list = skillBySlot.GetTargets(ar.characterID);
					order.orderType = OrderType.Hitback;
				}
				else if (buffTarget == BuffTarget.RandomOtherWolf)
				{
					list.Add(buffThirdTarget.PosID);
					order.orderType = OrderType.Hitback;
					DoBuffResult item = CreateDoBuffResult(buffCreator, buffReceiver, 0, cr, false);
					ar.buffResultAfterAction.Add(item);
				}
				else
				{
					list.Add(buffThirdTarget.PosID);
					order.orderType = OrderType.Athena;
					order.attackNowBuff = this;
				}
				order.targets = list;
				// The order is attached only when it has at least one target, so an empty
				// GetTargets result adds nothing.
				if (list != null && list.Count > 0)
				{
					order.originalOrder = ar.order;
					ar.order.childOrders.Add(order);
				}
			}
		}
	}
}
