/*
 * Passive that restores buffRangeValue MP to its creator whenever a killed ally's character-table
 * group equals y. It adds a "+value" tip to the after-hit results.
 */
namespace legend.battle.logic
{
    /// <summary>
    /// Passive: 己方骷髏死亡時，會回復MP
    /// </summary>
    public class P1197MpRecoverWhenSkeletonAllieDies : Buff
    {

        public P1197MpRecoverWhenSkeletonAllieDies()
        {
        }

        public override void SetTriggerType()
        {
            triggerType = BuffTriggerType.NoTrigger;
        }

        public override void DoWhenAlliesBeKilled(CharacterResult cr, ActionResult ar, Turn turn)
        {
            if (CharacterReader.GetInstance().GetTable((int)whoIsAttacked.cType).group == y)
            {
                buffCreator.RecoverMP(buffRangeValue);
                DoBuffResult dbr = CreateDoBuffResult(buffCreator, buffCreator, buffRangeValue, cr, true);
                dbr.buff.buffTipApp = "+" + buffRangeValue;
                ar.buffResultAfterHitList.Add(dbr);
                // The simple result is sent on every trigger, with no doAR once-per-action check.
                CreateAndSendSimpleDoBuffResult(ar, turn, cr);
            }
        }

    }
}
