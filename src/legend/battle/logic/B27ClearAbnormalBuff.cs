/*
 * Instant buff that, once created, strips every abnormal buff from its receiver. It goes through
 * each buff type's list and passes each match to the receiver's RemoveBuff.
 */
using System.Collections.Generic;

namespace legend.battle.logic
{
	public class B27ClearAbnormalBuff : Buff
	{
		public B27ClearAbnormalBuff()
		{
		}

		public override void SetTriggerType()
		{
			buffTip = "清除";
			triggerType = BuffTriggerType.Instant;
		}

		public override void DoWhenCreated(CharacterResult cr, ActionResult ar, Turn turn)
		{
			base.DoWhenCreated(cr, ar, turn);
			// The keys are copied and each list is walked from the end, so the loops keep working
			// if RemoveBuff takes entries out of these collections.
			List<BuffType> list = ToListUtil.ToList<BuffType>(buffReceiver.buffDicList.Keys);
			foreach (BuffType current in list)
			{
				List<Buff> list2 = buffReceiver.buffDicList[current];
				for (int i = list2.Count - 1; i >= 0; i--)
				{
					Buff buff = list2[i];
					if (buff.isAbnormalBuff())
					{
						buffReceiver.RemoveBuff(buff, ar, cr, turn);
					}
				}
			}
		}
	}
}
