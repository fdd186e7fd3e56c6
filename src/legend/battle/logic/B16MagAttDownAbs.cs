/*
 * Flat magic-attack-down buff: subtracts buffRangeValue from the receiver's current Intelligent
 * and clamps the result at zero; its attributeFieldType names MagicAttack.
 */
namespace legend.battle.logic
{
    public class B16MagAttDownAbs : Buff
    {
        public B16MagAttDownAbs() :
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
            // Example: Intelligent 70 with buffRangeValue 30 becomes 40; with 90 it would be -20
            // and is set to 0.
            this.buffReceiver.cAttribute.value[CharAttrType.Intelligent] =
                buffReceiver.cAttribute.value[CharAttrType.Intelligent] - buffRangeValue;
            if (this.buffReceiver.cAttribute.value[CharAttrType.Intelligent] < 0)
            {
                this.buffReceiver.cAttribute.value[CharAttrType.Intelligent] = 0;
            }
        }
    }
}
