/*
 * An attribute buff that sets CanSeeThrough on its receiver and reports once when created.
 */
using UnityEngine;
using fogs.proto.msg;

namespace legend.battle.logic
{
    public class P1024SeeThrough : Buff
	{
		public P1024SeeThrough ()
		{
		}

		public override void SetTriggerType ()
        {
            triggerType = BuffTriggerType.NoTrigger;
            isAttributeBuff = true;
		}
        public override void DoAttribute()
        {
            // This is a flag, not a counter, so applying it again changes nothing.
            buffReceiver.cAttribute.CanSeeThrough = true;
        }

        public override void DoWhenCreated(CharacterResult cr, ActionResult ar, Turn turn)
        {
            base.DoWhenCreated(cr, ar, turn);
            CreateAndSendSimpleDoBuffResult(ar, turn, cr);
        }
	}
}
