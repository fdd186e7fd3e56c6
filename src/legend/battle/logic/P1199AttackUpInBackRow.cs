/*
 * Passive attacker modifier that adds buffRangeValue percent of damageBase whenever the holder is
 * not in the first row, and reports once per action.
 */
namespace legend.battle.logic
{
    /// <summary>
    /// Passive: 站在後排時，攻擊力提高XX%
    /// </summary>
    public class P1199AttackUpInBackRow : Buff
    {
        public P1199AttackUpInBackRow()
        {
        }

        public override void SetTriggerType()
        {
            triggerType = BuffTriggerType.NoTrigger;
        }

        public override void DoDamageAttributeBuffAsAttacker(CharacterAttribute attrWhoHasBuff,
            CharacterAttribute attrTheOther, ActionResult ar, CharacterResult cr)
        {
            if (!attrWhoHasBuff.IsAtFirstRow)
            {
                // Example: damageBase 150 with buffRangeValue 20 adds 30.
                attrWhoHasBuff.aaData.damage += (attrWhoHasBuff.aaData.damageBase * buffRangeValue) / 100;
                if (doAR != ar)
                {
                    doAR = ar;
                    CreateAndSendSimpleDoBuffResult(ar, null, cr);
                }
            }
        }
    }
}
