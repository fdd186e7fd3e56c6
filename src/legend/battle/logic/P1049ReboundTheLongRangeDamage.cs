/*
 * Reflects ranged damage back at the attacker. When the holder is hit by a skill whose range code
 * is L or A, it sums every hit of the action dealt to this receiver and takes buffRangeValue
 * percent of it. It caps that at the holder's max HP and deals it to the attacker with the skill's
 * attribute. The rebound is then logged both as a simple display result and as an after-hit result
 * with a minus tip.
 */
using System;

namespace legend.battle.logic
{//Buff
    public class P1049ReboundTheLongRangeDamage:Buff
    {  
        public P1049ReboundTheLongRangeDamage():base()
        { 
        }

        public override void SetTriggerType()
        {
            triggerType = BuffTriggerType.NoTrigger;
        }

        public override void DoWhenBeHit(CharacterResult cr, ActionResult ar, Turn turn)
        {
            g.txt.TXTFactory.TXTskill txtSkill = whoIsAttacking.GetSkill((int)cr.skillType, whoIsAttacking.isMirroring).skillTable;
            // The skill's attribute is stored on the buff so the rebound hit below uses the same
            // element.
            buffAttackAttributeType = (AttributeType)txtSkill.attrribute;  
            // Any other range code skips the whole rebound, including its display result.
            bool isValidAttack = txtSkill.range.Equals("L") || txtSkill.range.Equals("A");
            if (isValidAttack)
            {
                int lrDamage = 0;
                foreach (OneTimeResult oneTimeResult in ar.oneTimeResultList) 
                {
                    foreach(CharacterResult c in oneTimeResult.chResultList)
                    {
                        if (c.receiverID == cr.receiverID) lrDamage += c.damage;
                    }
                }
                // The percent is taken in fix64 and then truncated, e.g. a 250 total at 30 gives
                // 75.
                lrDamage = (int)(lrDamage * (fix64)buffRangeValue / 100);
                //if too much ,make it no more than the max hp of the one being attacked
                if (lrDamage > whoIsAttacked.cAttribute.value[CharAttrType.MaxHP]) lrDamage = whoIsAttacked.cAttribute.value[CharAttrType.MaxHP];
                whoIsAttacked.BuffAttack(whoIsAttacking, lrDamage, ar, turn, buffAttackAttributeType);

                CreateAndSendSimpleDoBuffResult(ar, turn, cr);
                DoBuffResult r = CreateDoBuffResult(whoIsAttacked, whoIsAttacking, lrDamage, cr, true);
                r.buff.buffTipApp = "-" + lrDamage;
                // Read after BuffAttack, so this shows whether the rebound killed the attacker.
                r.isDead = whoIsAttacking.IsDead;
                ar.buffResultAfterHitList.Add(r);
            }
        }
    }
}
