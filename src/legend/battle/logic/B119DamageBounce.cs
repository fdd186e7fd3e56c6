/*
 * Reflects damage when the holder is hit: it totals what the holder took in the current action,
 * scales that by buffRangeValue percent, caps it at the holder's MaxHP and deals it back to the
 * attacker as buff damage, then queues an animation result and a number result.
 */
using g.txt;


namespace legend.battle.logic
{
    public class B119DamageBounce : Buff
    {
        public B119DamageBounce()
            : base()
        {
        }

        public override void SetTriggerType()
        {
            triggerType = BuffTriggerType.NoTrigger;
            buffTip = "伤害反弹";
        }

        public override void DoWhenBeHit(CharacterResult cr, ActionResult ar, Turn turn)
        {
            TXTFactory.TXTskill txt = this.whoIsAttacking.GetSkill((int)cr.skillType, this.whoIsAttacking.isMirroring).skillTable;

            //获取技能攻击类型
            int attackType = txt.attrribute;
            // The character result's attribute replaces the skill table's attribute as the damage
            // type that is reflected.
            if (cr != null)
            {
                attackType = cr.attribute;
            }
            this.buffAttackAttributeType = (AttributeType)attackType;

            int damage = 0;
            // Sums every hit aimed at the same receiver across all one-time results, so a
            // multi-hit skill is reflected as a whole.
            foreach (OneTimeResult otr in ar.oneTimeResultList)
            {
                foreach (CharacterResult cr2 in otr.chResultList)
                {
                    if (cr2.receiverID == cr.receiverID)
                    {
                        damage += (int)cr2.damage;
                    }
                }
            }

            // Example: three hits of 40 total 120, and with buffRangeValue 50 this gives 120 * 50
            // / 100 = 60.
            damage = (int)(long)((fix64)damage * (fix64)buffRangeValue / (fix64)100);
            if (damage > this.whoIsAttacked.cAttribute.value[CharAttrType.MaxHP])
            {
                damage = this.whoIsAttacked.cAttribute.value[CharAttrType.MaxHP];
            }
            this.whoIsAttacked.BuffAttack(this.whoIsAttacking, damage, ar, turn, this.buffAttackAttributeType);

            //播放Buff成功动画
            this.CreateAndSendSimpleDoBuffResult(ar, null, cr);

            //更改为副作用effect
            DoBuffResult tmpDoBuffResult2 = CreateDoBuffResult(this.whoIsAttacked, this.whoIsAttacking, cr.damage, cr, true);
            tmpDoBuffResult2.buff.buffTipApp = "-" + damage;
            tmpDoBuffResult2.isDead = this.whoIsAttacking.IsDead;
            ar.buffResultAfterHitList.Add(tmpDoBuffResult2);
        }
    }
}
