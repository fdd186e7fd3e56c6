/*
 * Instant buff in which the creator pays HP to damage the receiver.
 */
using UnityEngine;

namespace legend.battle.logic
{
	public class B60HPBomb : Buff
	{
		public B60HPBomb()
		{
		}

		public override void SetTriggerType()
		{
			triggerType = BuffTriggerType.Instant;
		}

		public override void DoWhenCreated(CharacterResult cr, ActionResult ar, Turn turn)
		{
			base.DoWhenCreated(cr, ar, turn);
			buffAttackAttributeType = (AttributeType)ar.skill.skillTable.attrribute;
			fix64 maxHP = (fix64)(long)buffCreator.cAttribute.value[CharAttrType.MaxHP];
			// The cost is MaxHP*buffRangeValue/100 in fixed point, so MaxHP 1000 at 20 gives 200.
			// If that is at least the creator's current HP, the buff does nothing.
			int num = (int)(long)(maxHP * (fix64)(long)buffRangeValue / (fix64)100L);
			if (num >= buffCreator.cAttribute.HP)
			{
				return;
			}
			// Damage is cost*buffPercentValue/100, so 200 at 150 gives 300. Both hits go through
			// BuffAttack, and the logged value is this computed damage.
			int damage = (int)(long)((fix64)(long)num * (fix64)(long)buffPercentValue / (fix64)100L);
			buffCreator.BuffAttack(buffReceiver, damage, ar, turn, buffAttackAttributeType);
			buffCreator.BuffAttack(buffCreator, num, ar, turn, buffAttackAttributeType);
			DoBuffResult doBuffResult = CreateDoBuffResult(buffCreator, buffReceiver, damage, cr, true);
			doBuffResult.isDead = buffReceiver.IsDead;
			ar.buffResultAfterHitList.Add(doBuffResult);
		}
	}
}
