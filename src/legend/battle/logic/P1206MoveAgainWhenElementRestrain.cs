/*
 * Passive hit hook that acts when the attacker's element is Restricter against the attacked
 * character's element. A rate-percent roll then grants the creator an extra move and sends a buff
 * result.
 */
namespace legend.battle.logic
{
    /// <summary>
    /// Passive:被克制属性攻击时 有XX％机率 移动次数+1
    /// </summary>
    public class P1206MoveAgainWhenElementRestrain : Buff
    {
        public P1206MoveAgainWhenElementRestrain()
        {
        }

        public override void SetTriggerType()
        {
            triggerType = BuffTriggerType.WhenHitSomeOne;
        }

        public override void DoWhenHitSomeone(CharacterResult cr, ActionResult ar, Turn turn)
        {
            if (Character.Restrict(whoIsAttacking.cAttribute.Element, whoIsAttacked.cAttribute.Element) ==
                ElementRestrictType.Restricter)
            {
                // The roll happens only after the element check, so non-restricting hits draw no
                // random number.
                int rand = battleManager.GetRandomG().nextInt(0, 100);
                if (rand < rate)
                {
                    battleManager.SetExtraNextMove(buffCreator.PosID);
                    CreateAndSendSimpleDoBuffResult(ar, turn, cr);
                }
            }
        }
    }
}
