/*
 * Attribute buff that raises the receiver's current DodgeLevel by the flat buffRangeValue, with no
 * clamp and no attributeFieldType set.
 */
namespace legend.battle.logic
{
    public class B22DodgeUp : Buff
    {
        public B22DodgeUp()
            : base()
        {
        }

        public override void SetTriggerType()
        {
            triggerType = BuffTriggerType.NoTrigger;
            isAttributeBuff = true;
            buffTip = "+避";
        }

        public override void DoAttribute()
        {
            buffReceiver.cAttribute.value[CharAttrType.DodgeLevel] = 
                buffReceiver.cAttribute.value[CharAttrType.DodgeLevel] + 
                buffRangeValue;
        }
    }
}
