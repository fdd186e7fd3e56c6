/*
 * Before each of the receiver's actions, deals magic damage worth a percentage of the receiver's
 * HP, capped at buffRangeValue. The hit is logged to the action's before-action results.
 */
using UnityEngine;

namespace legend.battle.logic
{
	public class B34Posion : Buff
	{
		public B34Posion()
		{
		}

		public override void SetTriggerType()
		{
			triggerType = BuffTriggerType.EveryTurnBeforeAction;
			buffTip = "毒";
		}

		public override void DoWhenCreated(CharacterResult cr, ActionResult ar, Turn turn)
		{
			base.DoWhenCreated(cr, ar, turn);
			buffAttackAttributeType = AttributeType.Magic;
		}

		public override void DoBeforeAction(CharacterResult cr, ActionResult ar, Turn turn)
		{
			// The percentage is taken of current HP, not max HP, so ticks shrink as the receiver
			// is worn down; buffRangeValue is an upper cap.
			int num = MathHelper.Percentage(buffReceiver.cAttribute.HP, buffPercentValue);
			if (num > buffRangeValue)
			{
				num = buffRangeValue;
			}
			base.resultValue = buffCreator.BuffAttack(buffReceiver, num, ar, turn, buffAttackAttributeType);
			DoBuffResult item = base.CreateDoBuffResult(buffCreator, buffReceiver, base.resultValue, cr, true);
			// isDead is read after the attack, so the result shows whether this tick killed.
			item.isDead = buffReceiver.IsDead;
			ar.buffResultListBeforeAction.Add(item);
		}
	}
}
