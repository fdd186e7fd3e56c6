/*
 * Attribute buff that adds to the receiver's current Resistence an amount that
 * MathHelper.Percentage derives from the base Resistence and buffRangeValue, so the change follows
 * the unbuffed base.
 */
using UnityEngine;

namespace legend.battle.logic
{
    public class B118ReduceResistence : Buff
    {
        public B118ReduceResistence()
            : base()
        {
        }

        public override void SetTriggerType()
        {
            triggerType = BuffTriggerType.NoTrigger;
            isAttributeBuff = true;
            buffTip = "-抗性";
        }

        public override void DoAttribute()
        {
            buffReceiver.cAttribute.value[CharAttrType.Resistence] =
                buffReceiver.cAttribute.value[CharAttrType.Resistence] + 
                MathHelper.Percentage(buffReceiver.cAttribute.baseValue[CharAttrType.Resistence], buffRangeValue);
        }
    }
}
