/*
 * Before-action attribute buff that ends as soon as its holder is hit.
 */
using UnityEngine;

namespace legend.battle.logic
{
	public class B38Sleep : Buff
	{
		public B38Sleep()
		{
		}

		public override void SetTriggerType()
		{
			triggerType = BuffTriggerType.EveryTurnBeforeAction;
			isAttributeBuff = true;
			buffTip = "眠";
		}

		/// <summary>
		/// Removes itself from whoIsAttacked, so the first hit ends the buff.
		/// </summary>
		public override void DoWhenBeHit(CharacterResult cr, ActionResult ar, Turn turn)
		{
			whoIsAttacked.RemoveBuff(this, ar, cr, turn);
		}

		public override void DoWhenCreated(CharacterResult cr, ActionResult ar, Turn turn)
		{
			base.DoWhenCreated(cr, ar, turn);
		}
	}
}
