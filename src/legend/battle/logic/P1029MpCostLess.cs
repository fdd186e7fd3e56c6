/*
 * After each action that uses a skill outside slot 0, rolls the battle's random generator. When
 * the roll falls under rate, it refunds buffRangeValue percent of the action's MP cost to the
 * creator and reports this.
 */
using UnityEngine;
using fogs.proto.msg;

namespace legend.battle.logic
{
	public class P1029MpCostLess : Buff
	{
		public P1029MpCostLess ()
		{
		}

		public override void SetTriggerType ()
		{
            triggerType = BuffTriggerType.EveryTurnAfterAction;
		}

        public override void DoAfterAction(CharacterResult cr, ActionResult ar, Turn turn)
        {
            // Slot 0 skills never trigger a refund.
            if (ar.skill.slotID != 0)
            {
                g.utils.GRandom rrradom = buffCreator.skillManager.GetBattleManager().GetRandomG();
                // Draws from the battle manager's generator, so the roll uses the battle's shared
                // random sequence.
                int randomRate = rrradom.nextInt(0, 100);
                if (randomRate < rate)
                {
                    // deltaMP is the value RecoverMP returns, and it becomes the value of the
                    // after-hit entry.
                    int deltaMP = buffCreator.RecoverMP(MathHelper.Percentage(ar.costMP, buffRangeValue));

                    DoBuffResult buffR = CreateDoBuffResult(buffCreator, buffReceiver, deltaMP, cr, true);
                    // The tip text is empty, unlike damage entries that show a minus amount.
                    buffR.buff.buffTipApp = string.Empty;
                    ar.buffResultAfterHitList.Add(buffR);

                    CreateAndSendSimpleDoBuffResult(ar, turn, cr);
                }
            }
        }
	}
}
