/*
 * Attribute buff with no trigger; beyond its flags and tip, DoWhenCreated only calls the base.
 */
using UnityEngine;

namespace legend.battle.logic
{
	public class B41Chaos : Buff
	{
		public B41Chaos()
		{
		}

		public override void SetTriggerType()
		{
			triggerType = BuffTriggerType.NoTrigger;
			isAttributeBuff = true;
			buffTip = "乱";
		}

		public override void DoWhenCreated(CharacterResult cr, ActionResult ar, Turn turn)
		{
			base.DoWhenCreated(cr, ar, turn);
		}
	}
}
