/*
 * Percentage speed-down buff: lowers the receiver's current Speed by a Percentage of its base
 * Speed using buffPercentValue, with a floor of zero.
 */
namespace legend.battle.logic
{
    public class B19SpeedDownPercent : Buff
    {
        public B19SpeedDownPercent() :
            base()
        {
        }

        //创建时从数据库获得BuffTrigger类型
        //在Buff对应逻辑类中设定各自变量值
        public override void SetTriggerType()
        {
            this.triggerType = BuffTriggerType.NoTrigger;   //持续性Buff
            this.isAttributeBuff = true;
            this.buffTip = "-速";
            this.attributeFieldType = AttributeFieldType.Speed;
        }

        public override void DoAttribute()
        {
            // The cut is taken from baseValue, so it stays the same however far the current value
            // has already dropped.
            this.buffReceiver.cAttribute.value[CharAttrType.Speed] =
                this.buffReceiver.cAttribute.value[CharAttrType.Speed] -
                MathHelper.Percentage(this.buffReceiver.cAttribute.baseValue[CharAttrType.Speed], buffPercentValue);

            // Zero is the floor when the cut exceeds the current Speed.
            if (this.buffReceiver.cAttribute.value[CharAttrType.Speed] < 0)
            {
                this.buffReceiver.cAttribute.value[CharAttrType.Speed] = 0;
            }
        }
    }
}
