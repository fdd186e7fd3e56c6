/*
 * Sets only a NoTrigger type and defines two public fields for use outside this class.
 */
using UnityEngine;
using fogs.proto.msg;

namespace legend.battle.logic
{
	public class P1020Guard : Buff
	{

        public ActionResult triggerAR;

        /// <summary>
        /// Starts at -1 until a position is stored.
        /// </summary>
        public int lastGuardPos = -1;

		public P1020Guard ()
		{
		}

        public override void SetTriggerType()
	    {
            triggerType = BuffTriggerType.NoTrigger;
	    }

	}
}
