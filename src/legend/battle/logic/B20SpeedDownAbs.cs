/*
 * Flat speed-down buff: subtracts buffRangeValue from the receiver's current Speed and clamps the
 * result at zero.
 */
namespace legend.battle.logic
{
    public class B20SpeedDownAbs : Buff
    {
        public B20SpeedDownAbs()
            : base()
        {
        }

        public override void SetTriggerType()
        {
            triggerType = BuffTriggerType.NoTrigger;
            isAttributeBuff = true;
            buffTip = "-速";
            attributeFieldType = AttributeFieldType.Speed;
        }

        public override void DoAttribute()
        {
            // Example: Speed 12 with buffRangeValue 5 becomes 7; with 15 it would be -3 and is set
            // to 0.
            buffReceiver.cAttribute.value[CharAttrType.Speed] = buffReceiver.cAttribute.value[CharAttrType.Speed] - buffRangeValue;
            if (buffReceiver.cAttribute.value[CharAttrType.Speed] < 0)
            {
                buffReceiver.cAttribute.value[CharAttrType.Speed] = 0;
            }
        }
    }
}
