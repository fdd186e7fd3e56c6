/*
 * Attribute buff that adds buffPercentValue to the receiver's AttackerMagicLessRate; it sets no
 * attribute field type.
 */
using static g.txt.TXTFactory;

namespace legend.battle.logic
{
	public class B94AttackerMagicDamageLess : Buff
	{
		public B94AttackerMagicDamageLess () : base()
		{
		}
		override public void SetTriggerType()
		{
			this.triggerType = BuffTriggerType.NoTrigger;
			this.buffTip = "-魔伤";
			this.isAttributeBuff = true;
		}
		override public void DoAttribute()
		{
			buffReceiver.cAttribute.value [CharAttrType.AttackerMagicLessRate] += buffPercentValue;
		}
	}
}
