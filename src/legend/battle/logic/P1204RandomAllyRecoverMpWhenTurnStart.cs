/*
 * Every-turn passive that, before each turn, restores buffRangeValue MP to a random ally of the
 * creator and shows the amount RecoverMP returned.
 */
namespace legend.battle.logic
{
    /// <summary>
    /// Passive: 己方每回合開始時，1人MP回復Y（持續一回合）
    /// </summary>
    public class P1204RandomAllyRecoverMpWhenTurnStart : Buff
    {
        public P1204RandomAllyRecoverMpWhenTurnStart()
        {
        }

        public override void SetTriggerType()
        {
            triggerType = BuffTriggerType.EveryTurn;
        }

        public override void DoBeforeTurn(CharacterResult cr, ActionResult ar, Turn turn)
        {
            Character target = buffCreator.GetAllyCharacterRandom();

            //掛載回復Buff
            int realRecoverMP = target.RecoverMP(buffRangeValue);
            DoBuffResult dbr = CreateDoBuffResult(buffCreator, target, 0, cr, true);
            // The tip uses realRecoverMP, the value RecoverMP returns, rather than buffRangeValue.
            dbr.buff.buffTipApp = "+" + realRecoverMP;
            ar.buffResultAfterHitList.Add(dbr);

            //发送Buff效果
            if (doAR != ar)
            {
                doAR = ar;
                CreateAndSendSimpleDoBuffResult(ar, turn, cr);
            }
        }
    }
}
