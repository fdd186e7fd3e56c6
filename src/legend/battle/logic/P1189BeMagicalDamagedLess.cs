/*
 * Passive defender modifier that cuts incoming damage from Dark or Light attacks by buffRangeValue
 * percent of the attacker's base damage. It sets no trigger type and does nothing on creation, so
 * it acts only when the damage calculation calls its defender hook.
 */
namespace legend.battle.logic
{
    /// <summary>
    /// Passive: 受到特定属性魔法攻击时，伤害降低buffRangeValue%
    /// </summary>
    public class P1189BeMagicalDamagedLess : Buff
    {

        public P1189BeMagicalDamagedLess()
        {
        }

        public override void SetTriggerType()
        {
            triggerType = BuffTriggerType.NoTrigger;
        }

        public override void DoWhenCreated(CharacterResult cr, ActionResult ar, Turn turn)
        {
        }

        public override void DoDamageAttributeBuffAsDefender(CharacterAttribute attrWhoHasBuff,
            CharacterAttribute attrTheOther, ActionResult ar, CharacterResult cr, Turn turn)
        {
            if (cr != null)
            {
                Character whoIsAttacking = battleManager.GetCharacter(attrTheOther.posID);
                // The attribute comes from the character result; with damageBase 200 and
                // buffRangeValue 30, damage drops by 60.
                if (cr.attribute == (int)AttributeType.Dark || cr.attribute == (int)AttributeType.Light)
                {
                    attrTheOther.aaData.damage -= (attrTheOther.aaData.damageBase * buffRangeValue) / 100f;
                    // doAR remembers the last action handled, so repeated hook calls within one
                    // action send the buff result only once.
                    if (doAR != ar)
                    {
                        doAR = ar;
                        CreateAndSendSimpleDoBuffResult(ar, turn, cr);
                    }
                }
            }
        }
    }
}
