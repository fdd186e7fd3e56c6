/*
 * Both overrides are empty, so this class sets no trigger, tip or attribute change of its own.
 */
using UnityEngine;

namespace legend.battle.logic
{
	public class B43RecoverHPAfterAction : Buff
	{
		public B43RecoverHPAfterAction()
		{
		}

		public override void SetTriggerType()
		{
		}

		public override void DoAttribute()
		{
		}
	}
}
