/*
 * Instantly removes every Burn buff from the receiver. It checks the buffType of each buff in
 * every list rather than looking only under the Burn key.
 */
using System.Collections.Generic;
using System.Linq;
using g.utils;

namespace legend.battle.logic
{
	//{id=70, name="解除灼烧状态", description="解除灼烧Buff。", buff=1081}
	public class B70ClearBurn : Buff
	{
		public B70ClearBurn () : base()
		{
		}
		override public void SetTriggerType()
		{
			this.triggerType = BuffTriggerType.Instant;

			this.buffTip = "清除灼烧";
		}
		override public void DoWhenCreated(CharacterResult cr, ActionResult ar, Turn turn)
		{
			base.DoWhenCreated (cr, ar, turn);
			List<BuffType> buffTypeList = buffReceiver.buffDicList.Keys.ToList();
			foreach (BuffType buffType in buffTypeList) {
				List<Buff> buffList = buffReceiver.buffDicList[buffType];
				// Iterating from the end means a removal never shifts an entry that has not been
				// checked yet.
				for (int i = buffList.Count - 1; i >= 0; --i) {
					Buff buff = buffList [i];
					if (buff.buffType == BuffType.Burn) {
						buffReceiver.RemoveBuff (buff, ar, cr, turn);
					}
				}
			}
		}
	}
}
