/*
 * Attribute buff that raises the receiver's current CriticalRateLevel by the flat buffRangeValue,
 * with no clamp and no attributeFieldType set.
 */
namespace legend.battle.logic
{
    public class B21CriticalUp : Buff
    {
        public B21CriticalUp()
            : base()
        {
        }

        public override void SetTriggerType()
        {
            triggerType = BuffTriggerType.NoTrigger;
            isAttributeBuff = true;
            buffTip = "+暴";
        }

        public override void DoAttribute()
        {
            buffReceiver.cAttribute.value[CharAttrType.CriticalRateLevel] = 
                buffReceiver.cAttribute.value[CharAttrType.CriticalRateLevel] + 
                buffRangeValue;
        }
    }
}
