/*
 * Attribute buff that adds buffPercentValue to the receiver's DefenderPhysicalIgnoreRate. It is
 * tagged as a physical-defence field, and each application adds on top of the current value.
 */
using static g.txt.TXTFactory;

namespace legend.battle.logic
{
	public class B91DefenderPhysicalDamageReduce : Buff
	{
		public B91DefenderPhysicalDamageReduce () : base()
		{
		}
		override public void SetTriggerType()
		{
			this.triggerType = BuffTriggerType.NoTrigger;
			this.buffTip = "减免物伤";
			this.isAttributeBuff = true;
			this.attributeFieldType = AttributeFieldType.PhysicalDefence;
		}
		override public void DoAttribute()
		{
			buffReceiver.cAttribute.value [CharAttrType.DefenderPhysicalIgnoreRate] += buffPercentValue;
		}
	}
}
