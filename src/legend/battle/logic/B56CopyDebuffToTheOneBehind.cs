/*
 * Instant buff that works only when its receiver is in the front row and someone stands behind.
 * That character then gets a fresh copy of each abnormal buff the receiver holds, while the
 * originals stay on the receiver.
 */
using System.Collections.Generic;
using UnityEngine;

namespace legend.battle.logic
{
	public class B56CopyDebuffToTheOneBehind : Buff
	{
		public B56CopyDebuffToTheOneBehind()
		{
		}

		public override void SetTriggerType()
		{
			triggerType = BuffTriggerType.Instant;
		}

		public override void DoWhenCreated(CharacterResult cr, ActionResult ar, Turn turn)
		{
			base.DoWhenCreated(cr, ar, turn);
			if (buffReceiver.IsInFrontRow())
			{
				Character characterBehind = buffReceiver.GetCharacterBehind();
				if (characterBehind != null)
				{
					List<BuffType> list = ToListUtil.ToList<BuffType>(buffReceiver.buffDicList.Keys);
					foreach (BuffType current in list)
					{
						List<Buff> list2 = buffReceiver.buffDicList[current];
						for (int i = list2.Count - 1; i >= 0; i--)
						{
							Buff buff = list2[i];
							if (buff.isAbnormalBuff())
							{
								// Each copy is a new factory instance holding the source's data.
								// It is aimed at the character behind and added after the action,
								// with this buff's creator as source.
								Buff buff2 = BuffFactory.GetInstance().CreateBuff(buff.buffType);
								buff2.CopyBuffDataFrom(buff);
								buff2.buffReceiver = characterBehind;
								buff2.buffTarget = BuffTarget.SelectedTarget;
								BuffFactory.GetInstance().AddBuffTo(buffCreator, characterBehind, buff2, cr, ar, turn, BuffTimeType.AfterAction);
							}
						}
					}
				}
			}
		}
	}
}
