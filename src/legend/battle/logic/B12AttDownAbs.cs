/*
 * Flat attack-down buff: subtracts buffRangeValue from the receiver's current Strength and clamps
 * the result at zero; its attributeFieldType names PhysicalAttack.
 */
namespace legend.battle.logic
{
    public class B12AttDownAbs : Buff
    {
        public B12AttDownAbs() :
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
            // Example: a current Strength of 30 minus 50 gives -20, which the clamp below raises
            // to 0.
            this.buffReceiver.cAttribute.value[CharAttrType.Strength] =
                buffReceiver.cAttribute.value[CharAttrType.Strength] - buffRangeValue;
            
            //最小0
            if (this.buffReceiver.cAttribute.value[CharAttrType.Strength] < 0)
            {
                this.buffReceiver.cAttribute.value[CharAttrType.Strength] = 0;
            }
        }
    }
}
