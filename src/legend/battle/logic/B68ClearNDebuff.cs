/*
 * Removes up to buffRangeValue dispellable debuffs from the receiver as soon as it is applied. It
 * scans each buff-type list from the end and stops once the count is reached. Permanent debuffs
 * are skipped and do not count toward the limit.
 */
using System.Collections.Generic;
using System.Linq;
using g.utils;

namespace legend.battle.logic
{
	//{id=68, name="解除3个减益状态", description="解除目标3个可驱散的减益状态。", buff=1073}
	public class B68ClearNDebuff : Buff
	{
		public B68ClearNDebuff () : base()
		{
		}
		override public void SetTriggerType()
		{
			this.triggerType = BuffTriggerType.Instant;
			this.buffTip = string.Empty;
		}
		override public void DoWhenCreated(CharacterResult cr, ActionResult ar, Turn turn)
		{
			base.DoWhenCreated (cr, ar, turn);
			// A zero range value falls back to buffDicList.Count, which is the number of buff-type
			// keys held, not the number of individual buffs.
			int count = buffRangeValue;
			if (count == 0) {
				count = buffReceiver.buffDicList.Count;
			}
			int clearCount = 0;
			// The keys are snapshotted into a list so the loop does not enumerate the dictionary
			// itself while RemoveBuff runs.
			List<BuffType> buffTypeList = buffReceiver.buffDicList.Keys.ToList();
			foreach (BuffType buffType in buffTypeList) {
				List<Buff> buffList = buffReceiver.buffDicList[buffType];
				// Walking backward lets RemoveBuff drop the current entry without shifting any
				// index still to be visited.
				for (int i = buffList.Count - 1; i >= 0; --i) {
					if(clearCount < count) {
						Buff buff = buffList[i];
						if(buff.isDebuff() && !buff.isPermernent) {
							++clearCount;
							buffReceiver.RemoveBuff(buff, ar, cr, turn);
						}
					} else {
						// This leaves only the current type's list; later types are still entered,
						// but each breaks on its first element.
						break;
					}
				}
			}
		}
	}
}
