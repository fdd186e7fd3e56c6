/*
 * Flat magic-defence-down buff: subtracts buffRangeValue from the receiver's current Resistence
 * and clamps the result at zero; its attributeFieldType names MagicDefence.
 */
namespace legend.battle.logic
{
    public class B18MagDefDownAbs : Buff
    {
        public B18MagDefDownAbs() :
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
            // Example: Resistence 50 with buffRangeValue 20 becomes 30; with 80 it would be -30
            // and is set to 0.
            this.buffReceiver.cAttribute.value[CharAttrType.Resistence] =
                this.buffReceiver.cAttribute.value[CharAttrType.Resistence] - buffRangeValue;

            if (this.buffReceiver.cAttribute.value[CharAttrType.Resistence] < 0)
            {
                this.buffReceiver.cAttribute.value[CharAttrType.Resistence] = 0;
            }
        }
    }
}
