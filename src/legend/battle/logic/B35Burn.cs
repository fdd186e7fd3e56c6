/*
 * At creation, fixes a per-turn damage amount from the creator's stats and picks physical or
 * magic. At the start of each turn, deals that damage to the receiver and queues the result at the
 * front of the turn's results.
 */
using UnityEngine;

namespace legend.battle.logic
{
	public class B35Burn : Buff
	{
		/// <summary>
		/// Computed once in DoWhenCreated, so later changes to the creator's stats don't alter the
		/// ticks.
		/// </summary>
		protected int dotDamage;

		public B35Burn()
		{
		}

		public override void SetTriggerType()
		{
			triggerType = BuffTriggerType.EveryTurn;
			buffTip = "烧";
			presentHitWhenTurnStart = true;
		}

		public override void DoWhenCreated(CharacterResult cr, ActionResult ar, Turn turn)
		{
			base.DoWhenCreated(cr, ar, turn);
			Skill skillBySlot = buffCreator.GetSkillBySlot(0, buffCreator.isMirroring);
			// Element code 1 or 5 of the creator's slot-0 skill scales from Strength. Code 9
			// scales from the larger of Strength and Intelligent, with a tie going to Intelligent.
			// Every other code uses Intelligent.
			if (skillBySlot.skillTable.attrribute == 1 || skillBySlot.skillTable.attrribute == 5)
			{
				dotDamage = MathHelper.Percentage(buffCreator.cAttribute.value[CharAttrType.Strength], buffRangeValue);
				buffAttackAttributeType = AttributeType.Physical;
			}
			else if (skillBySlot.skillTable.attrribute == 9)
			{
				if (buffCreator.cAttribute.value[CharAttrType.Strength] > buffCreator.cAttribute.value[CharAttrType.Intelligent])
				{
					dotDamage = MathHelper.Percentage(buffCreator.cAttribute.value[CharAttrType.Strength], buffRangeValue);
					buffAttackAttributeType = AttributeType.Physical;
				}
				else
				{
					dotDamage = MathHelper.Percentage(buffCreator.cAttribute.value[CharAttrType.Intelligent], buffRangeValue);
					buffAttackAttributeType = AttributeType.Magic;
				}
			}
			else
			{
				dotDamage = MathHelper.Percentage(buffCreator.cAttribute.value[CharAttrType.Intelligent], buffRangeValue);
				buffAttackAttributeType = AttributeType.Magic;
			}
		}

		public override void DoBeforeTurn(CharacterResult cr, ActionResult ar, Turn turn)
		{
			base.resultValue = buffCreator.BuffAttack(buffReceiver, dotDamage, ar, turn, buffAttackAttributeType);
			DoBuffResult doBuffResult = CreateDoBuffResult(buffCreator, buffReceiver, base.resultValue, null, true);
			// Fills the "{0}" placeholder in the tip with the damage BuffAttack reported.
			doBuffResult.buff.buffTipApp = doBuffResult.buff.buffTipApp.Replace("{0}", base.resultValue.ToString());
			doBuffResult.isDead = buffReceiver.IsDead;
			turn.AddBuffResultAtStart(doBuffResult);
		}
	}
}
