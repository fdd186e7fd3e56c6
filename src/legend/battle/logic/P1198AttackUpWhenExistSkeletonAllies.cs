/*
 * Passive attacker modifier that adds buffRangeValue percent of damageBase for each living
 * character on the holder's six-slot side whose table group equals y. The holder's own slot and
 * empty slots are skipped, and a buff result is sent once per action.
 */
namespace legend.battle.logic
{
    /// <summary>
    /// Passive: 場上存在骷髏時，攻擊力提高XX%（存在骷髏的數量計算是，有幾隻就加幾次）
    /// </summary>
    public class P1198AttackUpWhenExistSkeletonAllies : Buff
    {

        public P1198AttackUpWhenExistSkeletonAllies()
        {
        }

        public override void SetTriggerType()
        {
            triggerType = BuffTriggerType.NoTrigger;
        }

        public override void DoDamageAttributeBuffAsAttacker(CharacterAttribute attrWhoHasBuff,
            CharacterAttribute attrTheOther, ActionResult ar, CharacterResult cr)
        {
            //计算场上存在骷髏数量
            fix64 skeletonCount = 0;
            // Scans the six slots of the side holding attrWhoHasBuff's position, skipping that slot,
            // empty slots and the dead.
            for (int i = attrWhoHasBuff.posID / 6 * 6; i < (attrWhoHasBuff.posID / 6 + 1) * 6; i++)
            {
                if (attrWhoHasBuff.posID == i)
                {
                    continue;
                }
                if (battleManager.GetCharacter(i) == null)
                {
                    continue;
                }
                if (battleManager.GetCharacter(i).IsDead)
                {
                    continue;
                }
                if (CharacterReader.GetInstance().GetTable((int)(battleManager.GetCharacter(i).cType)).group == y)
                {
                    // skeletonCount accumulates percent, not a headcount: with buffRangeValue 10
                    // and three matching allies it reaches 30.
                    skeletonCount += buffRangeValue;
                }
            }
            // With damageBase 200 and a total of 30, the bonus is 60. Zero matches leave damage
            // unchanged, but the result below is still sent.
            attrWhoHasBuff.aaData.damage += (attrWhoHasBuff.aaData.damageBase * skeletonCount) / 100;
            if (doAR != ar)
            {
                doAR = ar;
                // Attacker hooks receive no Turn, so null is passed.
                CreateAndSendSimpleDoBuffResult(ar, null, cr);
            }
        }

    }
}
