/*
 * Attribute buff that subtracts buffRangeValue from the receiver's Speed and clamps the result at
 * zero.
 */
using static g.txt.TXTFactory;

namespace legend.battle.logic
{
	//{id=99, name="减速", description="速度降低。", buff=1110}
	public class B99SpeedDown : Buff
	{
		public B99SpeedDown () : base()
		{
		}
		override public void SetTriggerType()
		{
			this.triggerType = BuffTriggerType.NoTrigger;

			this.isAttributeBuff = true;
			this.buffTip = "-速";
			this.attributeFieldType = AttributeFieldType.Speed;
		}
		override public void DoAttribute()
		{
			// For example, Speed 8 with a range value of 10 would become -2, so the clamp below
			// sets it to 0.
			buffReceiver.cAttribute.value [CharAttrType.Speed] -= buffRangeValue;
			if (buffReceiver.cAttribute.value [CharAttrType.Speed] < 0) {
				buffReceiver.cAttribute.value [CharAttrType.Speed] = 0;
			}
		}
	}
}
