/*
 * Reflects part of the damage the holder took back onto the attacker. The attack attribute comes
 * from the attacker's skill table, and the hit result's attribute overrides it. Only skills whose
 * range is "S" or "M" qualify. The damage dealt to the same receiver across every hit of the
 * action is summed, scaled by buffRangeValue percent, capped at the holder's MaxHP, dealt through
 * BuffAttack, and then recorded as both a simple result and an after-hit entry.
 */
using System;
using UnityEngine;
using fogs.proto.msg;

namespace legend.battle.logic
{
	public class P1008ThornHurtTarget : Buff
	{
		public P1008ThornHurtTarget ()
		{
		}

		public override void SetTriggerType ()
		{
            triggerType = BuffTriggerType.WhenBeHit;      
		}

        public override void DoWhenBeHit(CharacterResult cr, ActionResult ar, Turn turn)
        {
            g.txt.TXTFactory.TXTskill txtSkill = whoIsAttacking.GetSkill((int)cr.skillType, whoIsAttacking.isMirroring).skillTable;
            int attr = txtSkill.attrribute;
            if (cr != null)
            {
                attr = cr.attribute;
            }
            buffAttackAttributeType = (AttributeType)attr;

            bool isAttackSkill = txtSkill.range.Equals("S") || txtSkill.range.Equals("M");
            if (isAttackSkill)
            {
                int totalDam = 0;
                // Goes through every hit of the action, so a multi-hit skill contributes all of
                // its damage to the same receiver.
                foreach (OneTimeResult oneTimeResult in ar.oneTimeResultList)
                {
                    foreach (CharacterResult bec in oneTimeResult.chResultList)
                    {
                        if (bec.receiverID == cr.receiverID)
                        {
                            totalDam = totalDam + bec.damage;
                        }
                    }
                }

                // Takes buffRangeValue percent of the summed damage. For example, a total of 250
                // with a range of 40 gives 100.
                totalDam = (int)((fix64)totalDam * (fix64)buffRangeValue / (fix64)100);

                // The cap uses the holder's own MaxHP, not the attacker's.
                if (totalDam > whoIsAttacked.cAttribute.value[CharAttrType.MaxHP])
                {
                    totalDam = whoIsAttacked.cAttribute.value[CharAttrType.MaxHP];
                }

                whoIsAttacked.BuffAttack(whoIsAttacking, totalDam, ar, turn, buffAttackAttributeType);
                CreateAndSendSimpleDoBuffResult(ar, null, cr);

                // The after-hit entry shows the reflected amount as its tip text and records
                // whether the attacker died from it.
                DoBuffResult buffResultAfterHit = CreateDoBuffResult(whoIsAttacked, whoIsAttacking, cr.damage, cr, true);
                buffResultAfterHit.buff.buffTipApp = "-" + totalDam;
                buffResultAfterHit.isDead = whoIsAttacking.IsDead;
                ar.buffResultAfterHitList.Add(buffResultAfterHit);
            }
        }
	}
}
