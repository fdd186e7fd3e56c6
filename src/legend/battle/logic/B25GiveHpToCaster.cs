/*
 * Persistent buff triggered every turn after action; on creation it runs the base creation logic
 * and then stores the creator's current Intelligent in intel.
 */
using g.formula;
using g.txt;

namespace legend.battle.logic
{
    public class B25GiveHpToCaster : Buff
    {
        int intel;

        public B25GiveHpToCaster()
            : base()
        {
        }

        public override void SetTriggerType()
        {
            triggerType = BuffTriggerType.EveryTurnAfterAction;     //持续性Buff
            buffTip = "回";
        }

        public override void DoWhenCreated(CharacterResult cr, ActionResult ar, Turn turn)
        {
            base.DoWhenCreated(cr, ar, turn);
            // The value is stored as a plain int, so later changes to the creator's Intelligent
            // are not seen.
            intel = this.buffCreator.cAttribute.value[CharAttrType.Intelligent];
        }

        public override void DoBeforeTurn(CharacterResult cr, ActionResult ar, Turn turn)
        {
        }
    }
}
