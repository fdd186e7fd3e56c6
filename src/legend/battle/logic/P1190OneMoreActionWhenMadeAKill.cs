/*
 * Passive that grants an extra move whenever the holder kills someone, and reports the activation
 * as a simple buff result.
 */
namespace legend.battle.logic
{
    /// <summary>
    /// Passive: 击败敌人后可以额外技能一次
    /// </summary>
    public class P1190OneMoreActionWhenMadeAKill : Buff
    {

        public P1190OneMoreActionWhenMadeAKill()
        {
        }

        public override void SetTriggerType()
        {
            triggerType = BuffTriggerType.WhenKillSomeOne;
        }

        public override void DoWhenCreated(CharacterResult cr, ActionResult ar, Turn turn)
        {
        }

        public override void DoWhenKillSomeone(CharacterResult cr, ActionResult ar, Turn turn)
        {
            // The extra move goes to buffCreator's position, not to the buff's receiver.
            battleManager.SetExtraNextMove(buffCreator.PosID);
            CreateAndSendSimpleDoBuffResult(ar, turn, cr);
        }

    }
}
