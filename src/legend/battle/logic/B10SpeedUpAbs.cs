/*
 * Absolute speed buff: while active it raises the receiver's current Speed by the flat
 * buffRangeValue rather than by a percentage, and it has no trigger of its own.
 */
namespace legend.battle.logic
{
    public class B10SpeedUpAbs : Buff
    {
        public B10SpeedUpAbs()
            : base()
        {
        }

        public override void SetTriggerType()
        {
            triggerType = BuffTriggerType.NoTrigger;
            isAttributeBuff = true;
            buffTip = "+速";
            attributeFieldType = AttributeFieldType.Speed;
        }

        public override void DoAttribute()
        {
            // The sum is not clamped in either direction.
            buffReceiver.cAttribute.value[CharAttrType.Speed] = buffReceiver.cAttribute.value[CharAttrType.Speed] + buffRangeValue;
        }
    }
}
