/*
 * Adds an attack bonus against a target whose HP exactly equals its current MaxHP value. Damage
 * grows by buffRangeValue percent of base damage, with one result per action result.
 */
using g = global::g;
using System.Runtime.CompilerServices;

namespace legend.battle.logic
{
	public class P1100DamageMoreWhenTargetHPIsFull : global::legend.battle.logic.Buff
	{
		public P1100DamageMoreWhenTargetHPIsFull()
		{
		}
		public override void SetTriggerType()
		{
			this.triggerType = global::legend.battle.logic.BuffTriggerType.NoTrigger;
		}
		public override void DoDamageAttributeBuffAsAttacker(global::legend.battle.logic.CharacterAttribute attrWhoHasBuff, global::legend.battle.logic.CharacterAttribute attrTheOther, global::legend.battle.logic.ActionResult ar, global::legend.battle.logic.CharacterResult cr)
		{
			// Exact equality: a target at 999 of 1000 HP gets no bonus.
			if (attrTheOther.HP==attrTheOther.value[global::legend.battle.logic.CharAttrType.MaxHP])
			{
				// Example: damageBase 250 and buffRangeValue 20 add 50.
				attrWhoHasBuff.aaData.damage += attrWhoHasBuff.aaData.damageBase*(fix64)(long)this.buffRangeValue/(fix64)100L;
				// doAR prevents duplicate results within one action.
				if (this.doAR!=ar)
				{
					this.doAR = ar;
					this.CreateAndSendSimpleDoBuffResult(ar, null, cr);
				}
			}
		}
	}
}
