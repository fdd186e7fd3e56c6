/*
 * When applied, it rolls one of six debuff types with the battle manager's random generator and
 * builds a fresh buff of that type. That buff takes its values from a fixed row of the buff table
 * and is attached to the receiver after the action. The new buff is a separate object, so removing
 * or expiring this buff does not touch it.
 */
using static g.txt.TXTFactory;
using g.utils;

namespace legend.battle.logic
{
	//{id=76, name="随机特殊状态", description="使目标随机中【混乱】、【中毒】、【睡眠】、【灼烧】、【石化】、【平A限定】状态。", buff=1094}
	public class B76RandomSpecialStatus : Buff
	{
		public B76RandomSpecialStatus () : base()
		{
		}
		override public void SetTriggerType()
		{
			this.triggerType = BuffTriggerType.Instant;

			this.buffTip = "随机减益";
		}
		override public void DoWhenCreated(CharacterResult cr, ActionResult ar, Turn turn)
		{
			base.DoWhenCreated (cr, ar, turn);
			BuffType buffType = BuffType.Posion;
			// Each value from 0 to 5 selects one type below, and any other value keeps the Posion
			// default set above.
			int randomValue = battleManager.GetRandomG().nextInt(0, 6);
			if (randomValue == 0) {
				buffType = BuffType.Posion;
			} else if (randomValue == 1) {
				buffType = BuffType.Stone;
			} else if (randomValue == 2) {
				buffType = BuffType.Sleep;
			} else if (randomValue == 3) {
				buffType = BuffType.Chaos;
			} else if (randomValue == 4) {
				buffType = BuffType.Burn;
			} else if (randomValue == 5) {
				buffType = BuffType.NormalAttackOnly;
			}
			// Every branch reads one fixed table row for the chosen type and copies that row's
			// range, percent and x values plus its id. The rolled buff therefore behaves like the
			// table entry, not like this buff. Each row number is tied to its type, so changing
			// the table layout means updating these lookups.
			Buff buff = BuffFactory.GetInstance().CreateBuff(buffType);
			if(buffType == BuffType.Burn) {
				TXTbuff tempBuff = 	BuffReader.GetInstance().GetTable(37);
				buff.buffRangeValue = tempBuff.range_value;
				buff.buffPercentValue = tempBuff.per_value;
				buff.x_value = tempBuff.x_value;
				buff.buffID = tempBuff.id;
			} else if(buffType == BuffType.Posion) {
				TXTbuff tempBuff = 	BuffReader.GetInstance().GetTable(11);
				buff.buffRangeValue = tempBuff.range_value;
				buff.buffPercentValue = tempBuff.per_value;
				buff.x_value = tempBuff.x_value;
				buff.buffID = tempBuff.id;
			} else if(buffType == BuffType.Stone) {
				TXTbuff tempBuff = 	BuffReader.GetInstance().GetTable(54);
				buff.buffRangeValue = tempBuff.range_value;
				buff.buffPercentValue = tempBuff.per_value;
				buff.x_value = tempBuff.x_value;
				buff.buffID = tempBuff.id;
			} else if(buffType == BuffType.Chaos) {
				TXTbuff tempBuff = 	BuffReader.GetInstance().GetTable(14);
				buff.buffRangeValue = tempBuff.range_value;
				buff.buffPercentValue = tempBuff.per_value;
				buff.x_value = tempBuff.x_value;
				buff.buffID = tempBuff.id;
			} else if(buffType == BuffType.Sleep) {
				TXTbuff tempBuff = 	BuffReader.GetInstance().GetTable(27);
				buff.buffRangeValue = tempBuff.range_value;
				buff.buffPercentValue = tempBuff.per_value;
				buff.x_value = tempBuff.x_value;
				buff.buffID = tempBuff.id;
			} else if(buffType == BuffType.NormalAttackOnly) {
				TXTbuff tempBuff = 	BuffReader.GetInstance().GetTable(50);
				buff.buffRangeValue = tempBuff.range_value;
				buff.buffPercentValue = tempBuff.per_value;
				buff.x_value = tempBuff.x_value;
				buff.buffID = tempBuff.id;
			}
			// Skill, creator, receiver and duration come from this buff rather than the table row,
			// so the rolled status lasts as long as this one was configured to.
			buff.skillID = this.skillID;
			buff.buffCreator = this.buffCreator;
			buff.buffReceiver = this.buffReceiver;
			buff.duration = this.duration;
			buff.buffTarget = BuffTarget.SelectedTarget;
			// SetTriggerType runs before AddBuffTo, so the new buff's trigger type and tip are
			// already set when it is attached.
			buff.SetTriggerType();

			BuffFactory.GetInstance().AddBuffTo(buff.buffCreator, buff.buffReceiver,
				buff, cr, ar, turn, BuffTimeType.AfterAction);

		}
	}
}
