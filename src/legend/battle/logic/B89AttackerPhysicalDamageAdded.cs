/*
 * Attribute buff that adds buffPercentValue to the receiver's AttackerIgnoreRate. It is tagged as
 * a physical-attack field, and each application adds on top of the current value.
 */
using static g.txt.TXTFactory;

namespace legend.battle.logic
{
	public class B89AttackerPhysicalDamageAdded : Buff
	{
		public B89AttackerPhysicalDamageAdded () : base()
		{
		}
		override public void SetTriggerType()
		{
			this.triggerType = BuffTriggerType.NoTrigger;

			this.buffTip = "+物伤";
			this.isAttributeBuff = true;
			this.attributeFieldType = AttributeFieldType.PhysicalAttack;
		}
		override public void DoAttribute()
		{
			buffReceiver.cAttribute.value [CharAttrType.AttackerIgnoreRate] += buffPercentValue;
		}
	}
}
