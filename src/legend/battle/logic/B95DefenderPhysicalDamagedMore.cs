/*
 * Attribute buff that adds buffPercentValue to the receiver's DefenderPhysicalMoreRate; it sets no
 * attribute field type.
 */
using static g.txt.TXTFactory;

namespace legend.battle.logic
{
	public class B95DefenderPhysicalDamagedMore : Buff
	{
		public B95DefenderPhysicalDamagedMore () : base()
		{
		}
		override public void SetTriggerType()
		{
			this.triggerType = BuffTriggerType.NoTrigger;
			this.buffTip = "物伤加深";
			this.isAttributeBuff = true;
		}
		override public void DoAttribute()
		{
			buffReceiver.cAttribute.value [CharAttrType.DefenderPhysicalMoreRate] += buffPercentValue;
		}
	}
}
