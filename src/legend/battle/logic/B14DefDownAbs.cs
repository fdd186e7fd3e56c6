/*
 * Flat defence-down buff: subtracts buffRangeValue from the receiver's current Defence and clamps
 * the result at zero.
 */
namespace legend.battle.logic
{
    public class B14DefDownAbs : Buff
    {
        public B14DefDownAbs() :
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
            // The flat cut does not depend on base Defence. Example: Defence 40 with
            // buffRangeValue 25 becomes 15; with 60 it would be -20 and is set to 0.
            this.buffReceiver.cAttribute.value[CharAttrType.Defence] =
                buffReceiver.cAttribute.value[CharAttrType.Defence] - buffRangeValue;
            if (this.buffReceiver.cAttribute.value[CharAttrType.Defence] < 0)
            {
                this.buffReceiver.cAttribute.value[CharAttrType.Defence] = 0;
            }
        }
    }
}
