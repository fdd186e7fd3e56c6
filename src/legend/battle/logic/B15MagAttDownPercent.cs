/*
 * Percentage magic-attack-down buff: lowers the receiver's current Intelligent by a Percentage of
 * its base Intelligent using buffPercentValue, with a floor of zero; its attributeFieldType names
 * MagicAttack.
 */
namespace legend.battle.logic
{
    public class B15MagAttDownPercent : Buff
    {
        public B15MagAttDownPercent() :
            base()
        {
        }

        //创建时从数据库获得BuffTrigger类型
        //在Buff对应逻辑类中设定各自变量值
        public override void SetTriggerType()
        {
            this.triggerType = BuffTriggerType.NoTrigger;   //持续性Buff
            this.isAttributeBuff = true;
            this.buffTip = "-魔攻";
            this.attributeFieldType = AttributeFieldType.MagicAttack;
        }

        public override void DoAttribute()
        {
            // The cut is taken from baseValue, so it stays the same however far the current value
            // has already dropped.
            this.buffReceiver.cAttribute.value[CharAttrType.Intelligent] =
                this.buffReceiver.cAttribute.value[CharAttrType.Intelligent] -
                MathHelper.Percentage(this.buffReceiver.cAttribute.baseValue[CharAttrType.Intelligent], buffPercentValue);

            // Zero is the floor when the cut exceeds the current Intelligent.
            if (this.buffReceiver.cAttribute.value[CharAttrType.Intelligent] < 0)
            {
                this.buffReceiver.cAttribute.value[CharAttrType.Intelligent] = 0;
            }
        }
    }
}
