/*
 * Passive defender modifier that reduces damage from the skill in slot 0 by buffRangeValue percent
 * of the attacker's base damage, and reports once per action.
 */
namespace legend.battle.logic
{
    /// <summary>
    /// Passive: 普通物理攻击的伤害 大幅度降低
    /// </summary>
    public class P1194NormalAttackDamageLess : Buff
    {

        public P1194NormalAttackDamageLess()
        {
        }

        public override void SetTriggerType()
        {
            triggerType = BuffTriggerType.NoTrigger;
        }

        public override void DoDamageAttributeBuffAsDefender(CharacterAttribute attrWhoHasBuff,
            CharacterAttribute attrTheOther, ActionResult ar, CharacterResult cr, Turn turn)
        {
            // Only slot 0 qualifies; with damageBase 120 and buffRangeValue 50, the damage falls
            // by 60.
            if (ar.skill.slotID == 0)
            {
                attrTheOther.aaData.damage -= (attrTheOther.aaData.damageBase * buffRangeValue) / 100f;
                
                if (doAR != ar)
                {
                    doAR = ar;
                    CreateAndSendSimpleDoBuffResult(ar, turn, cr);
                }
            }
        }
    }
}
