/*
 * Before-action attribute buff with only its flags and tip set here; DoWhenCreated does nothing
 * beyond the base.
 */
using UnityEngine;

namespace legend.battle.logic
{
	public class B36Stone : Buff
	{
		public B36Stone()
		{
		}

		public override void SetTriggerType()
		{
			triggerType = BuffTriggerType.EveryTurnBeforeAction;
			isAttributeBuff = true;
			buffTip = "石化";
		}

		public override void DoWhenCreated(CharacterResult cr, ActionResult ar, Turn turn)
		{
			base.DoWhenCreated(cr, ar, turn);
		}
	}
}
