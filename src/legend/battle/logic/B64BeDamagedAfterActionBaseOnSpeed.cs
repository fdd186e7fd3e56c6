/*
 * At creation, fixes a base damage from the creator's Strength (skill codes 1 and 5) or
 * Intelligent. After each of the receiver's actions, it adds a part scaled by the receiver's Speed
 * and deals the total.
 */
using UnityEngine;

namespace legend.battle.logic
{
	public class B64BeDamagedAfterActionBaseOnSpeed : Buff
	{
		/// <summary>
		/// The base part, set once at creation.
		/// </summary>
		protected int dotDamage;

		public B64BeDamagedAfterActionBaseOnSpeed()
		{
		}

		public override void SetTriggerType()
		{
			triggerType = BuffTriggerType.EveryTurnAfterAction;
			buffTip = "速伤";
		}

		public override void DoAfterAction(CharacterResult cr, ActionResult ar, Turn turn)
		{
			// Speed is read at every tick, and the product is taken before the integer /10. For
			// example, base 30, Speed 50 and buffPercentValue 4 give 30 + 200/10 = 50.
			int damageCalc = this.dotDamage + this.buffReceiver.cAttribute.value[CharAttrType.Speed] * this.buffPercentValue / 10;
			this.resultValue = this.buffCreator.BuffAttack(this.buffReceiver, damageCalc, ar, turn, this.buffAttackAttributeType);
			// The result and its tip show damageCalc, not the BuffAttack return stored in
			// resultValue.
			DoBuffResult doBuffResult = this.CreateDoBuffResult(this.buffCreator, this.buffReceiver, damageCalc, cr, true);
			doBuffResult.buff.buffTipApp = "-" + damageCalc;
			doBuffResult.isDead = this.buffReceiver.IsDead;
			ar.buffResultAfterHitList.Add(doBuffResult);
		}

		public override void DoWhenCreated(CharacterResult cr, ActionResult ar, Turn turn)
		{
			base.DoWhenCreated(cr, ar, turn);
			Skill skillBySlot = this.buffCreator.GetSkillBySlot(0, this.buffCreator.isMirroring);
			// The element stays the raw cast of the skill code; only the stat choice branches.
			this.buffAttackAttributeType = (AttributeType)skillBySlot.skillTable.attrribute;
			if (skillBySlot.skillTable.attrribute == 1 || skillBySlot.skillTable.attrribute == 5)
			{
				this.dotDamage = MathHelper.Percentage(this.buffCreator.cAttribute.value[CharAttrType.Strength], this.buffRangeValue);
			}
			else
			{
				this.dotDamage = MathHelper.Percentage(this.buffCreator.cAttribute.value[CharAttrType.Intelligent], this.buffRangeValue);
			}
		}
	}
}
