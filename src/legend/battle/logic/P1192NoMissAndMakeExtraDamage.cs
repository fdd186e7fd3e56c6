/*
 * Attribute buff that adds 10000 to the receiver's HitLevel. On each hit it may also deal extra
 * damage of the attack's attribute, sized by the attacked character's MaxHP and buffRangeValue.
 * The chance is not fixed: a formula turns the attacker's DodgeLevel and DodgePlus into a percent,
 * which is compared with a random roll.
 */
using System;
using g.formula;

namespace legend.battle.logic
{
    /// <summary>
    /// TriggeredPassive: 伤害命中率变成 100%，并且有 X% 概率 对敌人额外造成 Y% 的该属性伤害
    /// </summary>
    public class P1192NoMissAndMakeExtraDamage : Buff
    {

        public P1192NoMissAndMakeExtraDamage()
        {
        }

        public override void SetTriggerType()
        {
            triggerType = BuffTriggerType.NoTrigger;
            isAttributeBuff = true;
        }

        public override void DoAttribute()
        {
            buffReceiver.cAttribute.value[CharAttrType.HitLevel] += 10000;
        }

        public override void DoWhenHitSomeone(CharacterResult cr, ActionResult ar, Turn turn)
        {
            int rand = battleManager.GetRandomG().nextInt(0, 100);

            //获取根据输入攻击方DodgeLevel获取DodgePlus修正为实际触发率的方法fomular100001
            Int32 finedTriggleRate = Convert.ToInt32(GFormula.runIntFormula(ConstantData.Frm_FinedPskill1192TriggeRate,
                new int[]
                    {
                        whoIsAttacking.cAttribute.value[CharAttrType.DodgeLevel],
                        whoIsAttacking.cAttribute.value[CharAttrType.DodgePlus]
                    }));

            // The test is strictly less-than against a roll starting at 0, so a rate of 0 or below
            // never triggers.
            if (rand < finedTriggleRate)
            {
                // The extra damage scales with the attacked character's MaxHP, not with the damage
                // of the hit that triggered it.
                int trueDamage = MathHelper.Percentage(whoIsAttacked.cAttribute.value[CharAttrType.MaxHP], buffRangeValue);
                // The cast of cr.attribute makes the extra damage share the triggering attack's
                // attribute.
                buffCreator.BuffAttack(whoIsAttacked, trueDamage, ar, turn, (AttributeType)cr.attribute);
                DoBuffResult dbr = CreateDoBuffResult(buffCreator, whoIsAttacked, trueDamage, cr, true);
                dbr.isDead = whoIsAttacked.IsDead;
                dbr.buff.buffTipApp = "-" + trueDamage;
                ar.buffResultAfterHitList.Add(dbr);
            }
        }
    }
}
