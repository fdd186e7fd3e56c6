/*
 * Attribute buff that adds buffPercentValue to the receiver's DefenderMagicMoreRate; it sets no
 * attribute field type.
 */
using static g.txt.TXTFactory;

namespace legend.battle.logic
{
	public class B96DefenderMagicDamagedMore : Buff
	{
		public B96DefenderMagicDamagedMore () : base()
		{
		}
		override public void SetTriggerType()
		{
			this.triggerType = BuffTriggerType.NoTrigger;

			this.buffTip = "魔伤加深";
			this.isAttributeBuff = true;
		}
		override public void DoAttribute()
		{
			buffReceiver.cAttribute.value [CharAttrType.DefenderMagicMoreRate] += buffPercentValue;
		}
	}
}
