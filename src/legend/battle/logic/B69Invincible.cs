/*
 * Grants invincibility. When applied, it strips every debuff from the receiver, whether permanent
 * or not. While it remains, each hit against the holder has its damage set to zero.
 */
using System.Collections.Generic;
using System.Linq;
using g.utils;

namespace legend.battle.logic
{
	//{id=69, name="无敌", description="解除目标全部减益状态，受到的伤害为零。", buff=1076}
	public class B69Invincible : Buff
	{
		public B69Invincible () : base()
		{
		}
		override public void SetTriggerType()
		{
			this.triggerType = BuffTriggerType.NoTrigger;

			this.buffTip = "无敌";
		}
		override public void DoWhenCreated(CharacterResult cr, ActionResult ar, Turn turn)
		{
			base.DoWhenCreated (cr, ar, turn);
			List<BuffType> buffTypeList = buffReceiver.buffDicList.Keys.ToList();
			foreach (BuffType buffType in buffTypeList) {
				List<Buff> buffList = buffReceiver.buffDicList[buffType];
				// The backward walk keeps removals from skipping the next buff in the list.
				for (int i = buffList.Count - 1; i >= 0; --i) {
					Buff buff = buffList [i];
					if (buff.isDebuff ()) {
						buffReceiver.RemoveBuff (buff, ar, cr, turn);
					}
				}
			}
		}
		override public void DoDamageAttributeBuffAsDefender(CharacterAttribute attrWhoHasBuff, CharacterAttribute attrTheOther, ActionResult ar, CharacterResult cr, Turn turn)
		{
			// The hit's damage is carried in the other side's aaData, so zeroing it there cancels
			// this hit entirely.
			attrTheOther.aaData.damage = (fix64)0;
		}
	}
}
