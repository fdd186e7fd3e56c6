/*
 * Attribute buff that adds buffPercentValue to the receiver's AttackerPhysicalLessRate; unlike the
 * ignore-rate buffs, it sets no attribute field type.
 */
using static g.txt.TXTFactory;

namespace legend.battle.logic
{
	public class B93AttackerPhysicalDamageLess : Buff
	{
		public B93AttackerPhysicalDamageLess () : base()
		{
		}
		override public void SetTriggerType()
		{
			this.triggerType = BuffTriggerType.NoTrigger;

			this.buffTip = "-物伤";
			this.isAttributeBuff = true;
		}
		override public void DoAttribute()
		{
			buffReceiver.cAttribute.value [CharAttrType.AttackerPhysicalLessRate] += buffPercentValue;
		}
	}
}
