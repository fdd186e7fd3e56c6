/*
 * Percentage magic-defence-down buff: lowers the receiver's current Resistence by a Percentage of
 * its base Resistence using buffPercentValue, with a floor of zero; its attributeFieldType names
 * MagicDefence.
 */
namespace legend.battle.logic
{
    public class B17MagDefDownPercent : Buff
    {
        public B17MagDefDownPercent() :
            base()
        {
        }

        //创建时从数据库获得BuffTrigger类型
        //在Buff对应逻辑类中设定各自变量值
        public override void SetTriggerType()
        {
            this.triggerType = BuffTriggerType.NoTrigger;   //持续性Buff
            this.isAttributeBuff = true;
            this.buffTip = "-魔防";
            this.attributeFieldType = AttributeFieldType.MagicDefence;
        }

        public override void DoAttribute()
        {
            // The cut is taken from baseValue, so it stays the same however far the current value
            // has already dropped.
            this.buffReceiver.cAttribute.value[CharAttrType.Resistence] =
                this.buffReceiver.cAttribute.value[CharAttrType.Resistence] -
                MathHelper.Percentage(this.buffReceiver.cAttribute.baseValue[CharAttrType.Resistence], buffPercentValue);

            // Zero is the floor when the cut exceeds the current Resistence.
            if (this.buffReceiver.cAttribute.value[CharAttrType.Resistence] < 0)
            {
                this.buffReceiver.cAttribute.value[CharAttrType.Resistence] = 0;
            }
        }
    }
}
