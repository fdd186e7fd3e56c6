/*
 * Passive defender modifier for skills whose range is "A". On a successful rate roll it zeroes the
 * damage to the holder and finds the living target with the highest ratio of HP to base MaxHP. It
 * then marks every other living target with sign data, whose hook below zeroes the attacker's
 * damage against them. The highest-ratio target is the only one left unmarked.
 */
namespace legend.battle.logic
{
    /// <summary>
    /// Passive:　敵方全體技能攻撃時有XX%[A]機率讓【HP%最高的伙伴】受到技能傷害
    /// </summary>
    public class P1201HpRateHighestAllyBeHitWhenAoe : Buff
    {
        public P1201HpRateHighestAllyBeHitWhenAoe()
        {
        }

        /// <summary>
        /// No trigger type is set here; only the damage hooks act.
        /// </summary>
        public override void SetTriggerType()
        {
        }

        public override void DoDamageAttributeBuffAsDefender(CharacterAttribute attrWhoHasBuff,
            CharacterAttribute attrTheOther, ActionResult ar, CharacterResult cr, Turn turn)
        {
            if (ar.skill.skillTable.range.Equals("A"))
            {
                int rand = battleManager.GetRandomG().nextInt(0, 100);
                // rate is a percent checked against a roll starting at 0, so a rate of 0 never
                // triggers.
                if (rand < rate)
                {
                    attrTheOther.aaData.damage = 0f;
                    // lowestRate holds the highest ratio found so far; starting at 0 means a
                    // target at 0 HP can never be chosen.
                    fix64 lowestRate = 0f;
                    int highestPos = 0;

                    for (int i = 0; i < ar.order.targets.Count; i++)
                    {
                        Character order = battleManager.GetCharacter(ar.order.targets[i]);
                        if (order.IsDead)
                        {
                            continue;
                        }

                        fix64 hpRate = (fix64)order.cAttribute.HP / order.cAttribute.baseValue[CharAttrType.MaxHP];
                        // The strict comparison keeps the earlier target on ties: ratios 0.5, 0.8,
                        // 0.8 pick the second target.
                        if (hpRate > lowestRate)
                        {
                            lowestRate = hpRate;
                            highestPos = order.PosID;
                        }
                    }

                    // No living target with HP left was found, so there is nothing to redirect to.
                    if (lowestRate == (fix64)0f)
                    {
                        return;
                    }

                    // Marking happens only when a target was found, because the early return above
                    // skips it otherwise.
                    for (int i = 0; i < ar.order.targets.Count; i++)
                    {
                        Character order = battleManager.GetCharacter(ar.order.targets[i]);
                        if (order.PosID != highestPos && !order.IsDead)
                        {
                            CreateBuffSignDataOn(order);
                        }
                    }
                }
            }
        }

        public override void DoBuffSignDataDamageAttributeBuffAsDefender(CharacterAttribute attackerAttr, 
            CharacterAttribute defenderAttr, ActionResult ar, BuffSignData data, Turn turn, fix64 sumLimit)
        {
            // Any marked defender takes zero damage from this attacker's calculation.
            attackerAttr.aaData.damage = 0;
        }
    }
}
