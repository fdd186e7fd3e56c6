/*
 * Instant second strike: on creation the creator hits the receiver again for a percentage of a
 * simulated hit with the current skill, plus a flat buffRangeValue, and records it as the action's
 * second attack.
 */
namespace legend.battle.logic
{
    public class B143SecondDamage : Buff
    {
        public B143SecondDamage()
            : base()
        {
        }

        public override void SetTriggerType()
        {
            this.triggerType = BuffTriggerType.Instant;
            this.buffTip = "二段攻击";
        }

        public override void DoWhenCreated(CharacterResult cr, ActionResult ar, Turn turn)
        {
            base.DoWhenCreated(cr, ar, turn);

            this.buffAttackAttributeType = (AttributeType)ar.skill.skillTable.attrribute;

            //造成当前伤害的x%
            int simulateDamage = buffCreator.GetSimulateDamage(buffReceiver, ar.skill);
            int secondDamage1 = MathHelper.Percentage(simulateDamage, this.buffPercentValue);
            int secondDamage2 = this.buffRangeValue;
            // Example: if the percentage part comes to 60 and buffRangeValue is 10, 70 damage is
            // dealt.
            int damage = secondDamage1 + secondDamage2;
            
            //直接伤害
            this.buffCreator.BuffAttack(this.buffReceiver, damage, ar, turn, this.buffAttackAttributeType);

            //生成，记录攻击目标、伤害值
            DoBuffResult tmpDoBuffResult = this.CreateDoBuffResult(this.buffCreator, this.buffReceiver, damage, cr, true);
            tmpDoBuffResult.isDead = this.buffReceiver.IsDead;
            // This is assigned rather than added to a list, so each action keeps only one second
            // attack.
            ar.SecondAttack = tmpDoBuffResult;
        }
    }
}
