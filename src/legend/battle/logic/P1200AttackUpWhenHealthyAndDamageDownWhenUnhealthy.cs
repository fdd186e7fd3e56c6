/*
 * Passive with two damage hooks. As attacker, it adds y percent of damageBase only while the
 * holder's HP exceeds its MaxHP value. As defender, it always cuts incoming damage by z percent of
 * the attacker's damageBase. Both hooks share doAR, so at most one result is sent per action.
 */
namespace legend.battle.logic
{
    /// <summary>
    /// Passive: HP 高於 MaxHP 時， 攻撃力增加Y%
    /// Passive: 受到的傷害降低Z%
    /// </summary>
    public class P1200AttackUpWhenHealthyAndDamageDownWhenUnhealthy : Buff
    {

        public P1200AttackUpWhenHealthyAndDamageDownWhenUnhealthy()
        {
        }

        public override void SetTriggerType()
        {
            triggerType = BuffTriggerType.NoTrigger;
        }

        public override void DoDamageAttributeBuffAsAttacker(CharacterAttribute attrWhoHasBuff,
            CharacterAttribute attrTheOther, ActionResult ar, CharacterResult cr)
        {
            // The comparison is strict, so HP equal to MaxHP gives no bonus.
            if (attrWhoHasBuff.HP > attrWhoHasBuff.value[CharAttrType.MaxHP])
            {
                attrWhoHasBuff.aaData.damage += (attrWhoHasBuff.aaData.damageBase * y) / 100;
                if (doAR != ar)
                {
                    doAR = ar;
                    CreateAndSendSimpleDoBuffResult(ar, null, cr);
                }
            }
        }

        public override void DoDamageAttributeBuffAsDefender(CharacterAttribute attrWhoHasBuff,
            CharacterAttribute attrTheOther, ActionResult ar, CharacterResult cr, Turn turn)
        {
            // No condition applies here: damageBase 100 with z 25 always removes 25.
            attrTheOther.aaData.damage -= (attrTheOther.aaData.damageBase * z) / 100f;
            if (doAR != ar)
            {
                doAR = ar;
                CreateAndSendSimpleDoBuffResult(ar, turn, cr);
            }
        }

    }
}
