/*
 * Attribute buff that adds buffPercentValue to the receiver's DefenderMagicIgnoreRate. It is
 * tagged as a magic-defence field, and each application adds on top of the current value.
 */
using static g.txt.TXTFactory;

namespace legend.battle.logic
{
	public class B92DefenderMagicDamageReduce : Buff
	{
		public B92DefenderMagicDamageReduce () : base()
		{
		}
		override public void SetTriggerType()
		{
			this.triggerType = BuffTriggerType.NoTrigger;
			this.buffTip = "减免魔伤";
			this.isAttributeBuff = true;
			this.attributeFieldType = AttributeFieldType.MagicDefence;
		}
		override public void DoAttribute()
		{
			buffReceiver.cAttribute.value [CharAttrType.DefenderMagicIgnoreRate] += buffPercentValue;
		}
	}
}
