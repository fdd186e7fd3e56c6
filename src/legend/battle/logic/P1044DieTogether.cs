/*
 * When the holder is killed, deals buffRangeValue percent of the killer's current damage back to
 * the killer, capped at the holder's MaxHP. It records both a simple result that points at the
 * killer and an after-hit entry.
 */
using fogs.proto.msg;

namespace legend.battle.logic
{
	public class P1044DieTogether : Buff
	{
		public P1044DieTogether ()
		{
		}

		public override void SetTriggerType ()
		{
            triggerType = BuffTriggerType.WhenBeKilled;
            // The fixed tip text is set together with the trigger type.
            buffTip = "同归";
		}

        public override void DoWhenBeKilled(CharacterResult cr, ActionResult ar, Turn turn)
        {
            // For example, a damage of 800 with a range of 50 gives 400, which is then capped at
            // the holder's MaxHP.
            int totalDamage = (int)(whoIsAttacking.cAttribute.aaData.damage * buffRangeValue / 100f);

            if (totalDamage > whoIsAttacked.cAttribute.value[CharAttrType.MaxHP])
            {
                totalDamage = whoIsAttacked.cAttribute.value[CharAttrType.MaxHP];
            }

            // The attack attribute comes from the creator's slot 0 skill, not from the skill that
            // killed the holder.
            Skill skill = buffCreator.GetSkillBySlot(0, buffCreator.isMirroring);
            buffAttackAttributeType = (AttributeType)skill.skillTable.attrribute;
            whoIsAttacked.BuffAttack(whoIsAttacking, totalDamage, ar, turn, buffAttackAttributeType);
            DoBuffResult me = CreateAndSendSimpleDoBuffResult(ar, turn, cr);
            // Adds the killer's position, so the reported effect also points at the killer.
            me.buff.receiverEffectIdList.Add(whoIsAttacking.PosID);

            // The entry's tip shows the dealt amount and records whether the killer died from it.
            DoBuffResult buffResultAfterHit = CreateDoBuffResult(whoIsAttacked, whoIsAttacking, totalDamage, cr, true);
            buffResultAfterHit.buff.buffTipApp = "-" + totalDamage;
            buffResultAfterHit.isDead = whoIsAttacking.IsDead;
            ar.buffResultAfterHitList.Add(buffResultAfterHit);
        }
    }
}
