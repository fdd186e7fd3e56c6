/*
 * Attribute buff that forces the receiver's current Speed to zero while it is present.
 */
using g.utils;

namespace legend.battle.logic
{
	//{id=71, name="零速", description="速度为零。", buff=1086}
	public class B71SpeedToZero : Buff
	{
		public B71SpeedToZero () : base()
		{
		}
		override public void SetTriggerType()
		{
			this.triggerType = BuffTriggerType.NoTrigger;
			this.isAttributeBuff = true;
			this.buffTip = "零速";
			this.attributeFieldType = AttributeFieldType.Speed;
		}
		override public void DoAttribute()
		{
			// This overwrites rather than subtracts, so any speed change already applied to value
			// is replaced.
			buffReceiver.cAttribute.value[CharAttrType.Speed] = 0;
		}
	}
}
