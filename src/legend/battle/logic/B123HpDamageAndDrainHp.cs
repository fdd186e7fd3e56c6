/*
 * Instant buff that, on creation, deals the receiver damage equal to a percentage of the creator's
 * MaxHP, then heals the creator by a percentage of the damage actually dealt, queuing a result for
 * each step.
 */
namespace legend.battle.logic
{
    //HP伤害+吸血
    public class B123HpDamageAndDrainHp : Buff
    {
        public B123HpDamageAndDrainHp()
            : base()
        {
        }

        //创建时从数据库获得BuffTrigger类型
        //在Buff对应逻辑类中设定各自变量值
        public override void SetTriggerType()
        {
            this.triggerType = BuffTriggerType.Instant;
            this.buffTip = "血伤回复";
        }

        public override void DoWhenCreated(CharacterResult cr, ActionResult ar, Turn turn)
        {
            //HP伤害
            int hurt = MathHelper.Percentage(this.buffCreator.cAttribute.value[CharAttrType.MaxHP], this.buffRangeValue);
            // BuffAttack's return value, not the requested hurt, feeds both the displayed number
            // and the drain, so a reduced hit also shrinks the heal.
            int value1 = this.buffCreator.BuffAttack(this.buffReceiver, hurt, ar, turn, AttributeType.Buff);

            DoBuffResult tmpDoBuffResult = CreateDoBuffResult(this.buffCreator, this.buffReceiver, value1, cr, true);
            tmpDoBuffResult.buff.buffTipApp = "-" + value1;
            tmpDoBuffResult.isDead = this.buffReceiver.IsDead;
            ar.buffResultAfterHitList.Add(tmpDoBuffResult);

            //吸血
            int drainHp = MathHelper.Percentage(value1, this.buffPercentValue);
            // The second result displays Heal's return value.
            int value2 = this.buffCreator.Heal(this.buffCreator, drainHp, ar, cr, turn);
            tmpDoBuffResult = CreateDoBuffResult(this.buffCreator, this.buffCreator, value2, cr, true);
            tmpDoBuffResult.buff.buffTipApp = "+" + value2;
            ar.buffResultAfterHitList.Add(tmpDoBuffResult);
        }
    }
}
