/*
 * Does nothing beyond setting a NoTrigger type and reporting itself once when created.
 */
using UnityEngine;
using fogs.proto.msg;

namespace legend.battle.logic
{
    public class P1027ResistAbnormalBuffPermernent : Buff
	{
		public P1027ResistAbnormalBuffPermernent ()
		{
		}

		public override void SetTriggerType ()
        {
            triggerType = BuffTriggerType.NoTrigger;
		}

        public override void DoWhenCreated(CharacterResult cr, ActionResult ar, Turn turn)
        {
            base.DoWhenCreated(cr, ar, turn);
            // The base step runs before the report, so reporting happens after the normal creation
            // work.
            CreateAndSendSimpleDoBuffResult(ar, turn, cr);
        }
	}
}
