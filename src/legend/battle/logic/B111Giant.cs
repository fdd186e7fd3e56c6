/*
 * Persistent attribute buff that adds buffRangeValue to the receiver's current physical attack and
 * defence, and adds buffPercentValue to its PowerAddLevel and DefVarianceLevel.
 */
namespace legend.battle.logic
{
    public class B111Giant : Buff
    {
        public B111Giant()
            : base()
        {
        }

        public override void SetTriggerType()
        {
            this.triggerType = BuffTriggerType.NoTrigger;   //持续性Buff
            this.buffTip = "巨人化";
            this.isAttributeBuff = true;
        }

        public override void DoAttribute()
        {
            //PA、PD+RangeValue
            this.buffReceiver.cAttribute.value[CharAttrType.PhysicalAttack] += this.buffRangeValue;
            this.buffReceiver.cAttribute.value[CharAttrType.PhysicalDefence] += this.buffRangeValue;
            //PowerAddLevel、DefVarianceLevel+PercentValue
            this.buffReceiver.cAttribute.value[CharAttrType.PowerAddLevel] += this.buffPercentValue;
            // Both level fields take buffPercentValue added as a plain number, not as a percentage
            // of a base value, and none of the four sums is clamped.
            this.buffReceiver.cAttribute.value[CharAttrType.DefVarianceLevel] += this.buffPercentValue;
        }
    }
}
