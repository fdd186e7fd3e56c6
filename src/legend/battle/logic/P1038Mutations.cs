/*
 * Sets a WhenHitSomeOne trigger type and overrides DoWhenHitSomeone with an empty body, so calls
 * to that hook leave the battle state unchanged.
 */
using UnityEngine;
using fogs.proto.msg;

namespace legend.battle.logic
{
    public class P1038Mutations : Buff
	{
		public P1038Mutations ()
		{
		}

		public override void SetTriggerType ()
        {
            triggerType = BuffTriggerType.WhenHitSomeOne;
		}

        public override void DoWhenHitSomeone(CharacterResult cr, ActionResult ar, Turn turn)
        {
        }
	}
}
