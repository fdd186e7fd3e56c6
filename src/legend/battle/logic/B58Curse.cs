/*
 * At creation, fixes a damage amount and element from the creator's slot-0 skill and stats. After
 * each of the receiver's actions it deals that damage and posts the result. If that tick kills, a
 * new curse goes to an ally chosen by GetAllyCharacterRandom.
 */
using UnityEngine;

namespace legend.battle.logic
{
	public class B58Curse : Buff
	{
		/// <summary>
		/// Set once in DoWhenCreated from the creator's stats at that moment.
		/// </summary>
		protected int dotDamage;

		public B58Curse()
		{
		}

		public override void SetTriggerType()
		{
			triggerType = BuffTriggerType.EveryTurnAfterAction;
			buffTip = "诅咒";
		}

		public override void DoAfterAction(CharacterResult cr, ActionResult ar, Turn turn)
		{
			base.resultValue = buffCreator.BuffAttack(buffReceiver, dotDamage, ar, turn, buffAttackAttributeType);
			DoBuffResult doBuffResult = CreateDoBuffResult(buffCreator, buffReceiver, base.resultValue, cr, true);
			doBuffResult.isDead = buffReceiver.IsDead;
			ar.buffResultAfterHitList.Add(doBuffResult);
			// Spreading happens only when this tick itself left the receiver dead, as read into
			// the result's isDead.
			if (doBuffResult.isDead)
			{
				DoWhenBeKilled(cr, ar, turn);
			}
		}

		public override void DoWhenCreated(CharacterResult cr, ActionResult ar, Turn turn)
		{
			base.DoWhenCreated(cr, ar, turn);
			Skill skillBySlot = buffCreator.GetSkillBySlot(0, buffCreator.isMirroring);
			// Codes 1 and 5 give physical from Strength. Code 9 takes the larger of Strength and
			// Intelligent, with a tie going to Intelligent as magic. All other codes give magic
			// from Intelligent.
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

		public override void DoWhenBeKilled(CharacterResult cr, ActionResult ar, Turn turn)
		{
			Character allyCharacterRandom = buffReceiver.GetAllyCharacterRandom();
			if (allyCharacterRandom != null)
			{
				Buff buff = BuffFactory.GetInstance().CreateBuff(BuffType.Curse);
				// The dead receiver becomes the new creator, so the curse passes on from it.
				buff.buffCreator = buffReceiver;
				buff.buffReceiver = allyCharacterRandom;
				buff.CopyBuffDataFrom(this);
				// Set after the copy, so the new curse starts at its full maxDuration whatever
				// duration was copied. With no ally found, the curse ends with the receiver.
				buff.duration = buff.maxDuration;
				buff.buffTarget = BuffTarget.SelectedTarget;
				BuffFactory.GetInstance().AddBuffTo(buffReceiver, allyCharacterRandom, buff, cr, ar, turn, BuffTimeType.AfterAction);
			}
		}
	}
}
