/*
 * At creation, fixes a damage amount and element from the creator's slot-0 skill and stats. It
 * deals that damage to the receiver before each of its actions and is removed once the holder is
 * hit.
 */
using UnityEngine;

namespace legend.battle.logic
{
	public class B46SleepNightmare : Buff
	{
		/// <summary>
		/// Set once in DoWhenCreated from the creator's stats at that moment.
		/// </summary>
		protected int dotDamage;

		public B46SleepNightmare()
		{
		}

		public override void SetTriggerType()
		{
			triggerType = BuffTriggerType.EveryTurnBeforeAction;
			buffTip = "梦魇";
		}

		public override void DoBeforeAction(CharacterResult cr, ActionResult ar, Turn turn)
		{
			// The damage is stored only in resultValue; this method adds no DoBuffResult to ar.
			base.resultValue = buffCreator.BuffAttack(buffReceiver, dotDamage, ar, turn, buffAttackAttributeType);
		}

		public override void DoWhenBeHit(CharacterResult cr, ActionResult ar, Turn turn)
		{
			// Removes itself from whoIsAttacked, so the first hit ends it.
			whoIsAttacked.RemoveBuff(this, ar, cr, turn);
		}

		public override void DoWhenCreated(CharacterResult cr, ActionResult ar, Turn turn)
		{
			base.DoWhenCreated(cr, ar, turn);
			Skill skillBySlot = buffCreator.GetSkillBySlot(0, buffCreator.isMirroring);
			// Every branch below reassigns the type, so the raw cast is superseded. Codes 1 and 5
			// give physical from Strength. Code 9 takes the larger of Strength and Intelligent,
			// with a tie going to Intelligent as magic. All others give magic from Intelligent.
			buffAttackAttributeType = (AttributeType)skillBySlot.skillTable.attrribute;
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
	}
}
