/*
 * Percentage attack-down buff: lowers the receiver's current Strength by a Percentage of its base
 * Strength using buffPercentValue, with a floor of zero; its attributeFieldType names
 * PhysicalAttack.
 */
namespace legend.battle.logic
{
    public class B11AttDownPercent : Buff
    {
        public B11AttDownPercent() :
            base()
        {
        }

        //创建时从数据库获得BuffTrigger类型
        //在Buff对应逻辑类中设定各自变量值
        public override void SetTriggerType()
        {
            this.triggerType = BuffTriggerType.NoTrigger;   //持续性Buff
            this.isAttributeBuff = true;
            this.buffTip = "-攻";
            this.attributeFieldType = AttributeFieldType.PhysicalAttack;
        }

        public override void DoAttribute()
        {
            // The cut is taken from baseValue, so it stays the same however far the current value
            // has already dropped.
            this.buffReceiver.cAttribute.value[CharAttrType.Strength] =
                this.buffReceiver.cAttribute.value[CharAttrType.Strength] -
                MathHelper.Percentage(this.buffReceiver.cAttribute.baseValue[CharAttrType.Strength], buffPercentValue);

            // Zero is the floor when the cut exceeds the current Strength.
            if (this.buffReceiver.cAttribute.value[CharAttrType.Strength] < 0)
            {
                this.buffReceiver.cAttribute.value[CharAttrType.Strength] = 0;
            }
        }
    }
}
