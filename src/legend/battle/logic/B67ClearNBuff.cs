/*
 * Instant buff that removes up to buffRangeValue good, non-permanent buffs from the receiver,
 * walking each type's list from the end.
 */
using System.Collections.Generic;
using UnityEngine;

namespace legend.battle.logic
{
	public class B67ClearNBuff : Buff
	{
		public B67ClearNBuff()
		{
		}

		public override void SetTriggerType()
		{
			triggerType = BuffTriggerType.Instant;
			buffTip = string.Empty;
		}

		public override void DoWhenCreated(CharacterResult cr, ActionResult ar, Turn turn)
		{
			base.DoWhenCreated(cr, ar, turn);
			int num = buffRangeValue;
			if (num == 0)
			{
				// Zero falls back to the number of buff types held, not the number of buffs. For
				// example, 3 types holding 5 good buffs remove at most 3.
				num = buffReceiver.buffDicList.Count;
			}
			int num2 = 0;
			List<BuffType> list = ToListUtil.ToList<BuffType>(buffReceiver.buffDicList.Keys);
			foreach (BuffType current in list)
			{
				List<Buff> list2 = buffReceiver.buffDicList[current];
				for (int i = list2.Count - 1; i >= 0; i--)
				{
					if (num2 >= num)
					{
						// This break ends only the inner loop, so later types are still visited
						// but stop at once.
						break;
					}
					Buff buff = list2[i];
					if (buff.isGoodBuff() && !buff.isPermernent)
					{
						num2++;
						buffReceiver.RemoveBuff(buff, ar, cr, turn);
					}
				}
			}
		}
	}
}
