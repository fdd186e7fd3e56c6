/*
 * Attribute buff that adds buffPercentValue to the receiver's AttackerMagicIgnoreRate. It is
 * tagged as a magic-attack field, and each application adds on top of the current value.
 */
using static g.txt.TXTFactory;

namespace legend.battle.logic
{
	public class B90AttackerMagicDamageAdded : Buff
	{
		public B90AttackerMagicDamageAdded () : base()
		{
		}
		override public void SetTriggerType()
		{
			this.triggerType = BuffTriggerType.NoTrigger;
			this.buffTip = "+魔伤";
			this.isAttributeBuff = true;
			this.attributeFieldType = AttributeFieldType.MagicAttack;
		}
		override public void DoAttribute()
		{
			buffReceiver.cAttribute.value [CharAttrType.AttackerMagicIgnoreRate] += buffPercentValue;
		}
	}
}
