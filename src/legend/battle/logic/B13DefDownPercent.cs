/*
 * Percentage defence-down buff: lowers the receiver's current Defence by a Percentage of its base
 * Defence using buffPercentValue, with a floor of zero.
 */
namespace legend.battle.logic
{
    public class B13DefDownPercent : Buff
    {
        public B13DefDownPercent() :
            base()
        {
        }

        //创建时从数据库获得BuffTrigger类型
        //在Buff对应逻辑类中设定各自变量值
        public override void SetTriggerType()
        {
            this.triggerType = BuffTriggerType.NoTrigger;   //持续性Buff
            this.isAttributeBuff = true;
            this.buffTip = "-防";
            this.attributeFieldType = AttributeFieldType.PhysicalDefence;
        }

        public override void DoAttribute()
        {
            // The cut is taken from baseValue, so it stays the same however far the current value
            // has already dropped.
            this.buffReceiver.cAttribute.value[CharAttrType.Defence] =
                this.buffReceiver.cAttribute.value[CharAttrType.Defence] -
                MathHelper.Percentage(this.buffReceiver.cAttribute.baseValue[CharAttrType.Defence], buffPercentValue);

            // Zero is the floor when the cut exceeds the current Defence.
            if (this.buffReceiver.cAttribute.value[CharAttrType.Defence] < 0)
            {
                this.buffReceiver.cAttribute.value[CharAttrType.Defence] = 0;
            }
        }
    }
}
