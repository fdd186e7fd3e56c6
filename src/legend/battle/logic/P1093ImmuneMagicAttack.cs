/*
 * When the holder is the defender and cr's attribute is 2 or 6, the attacker's damage is cut by
 * buffRangeValue percent of the base damage. A result is sent once per action result.
 */
using g = global::g;
using System.Runtime.CompilerServices;

namespace legend.battle.logic
{
	public class P1093ImmuneMagicAttack : global::legend.battle.logic.Buff
	{
		public P1093ImmuneMagicAttack()
		{
		}
		public override void SetTriggerType()
		{
			this.triggerType = global::legend.battle.logic.BuffTriggerType.NoTrigger;
		}
		public override void DoDamageAttributeBuffAsDefender(global::legend.battle.logic.CharacterAttribute attrWhoHasBuff, global::legend.battle.logic.CharacterAttribute attrTheOther, global::legend.battle.logic.ActionResult ar, global::legend.battle.logic.CharacterResult cr, global::legend.battle.logic.Turn turn)
		{
			// With a null cr nothing is reduced, because the attribute cannot be read.
			if (cr!=null)
			{
				global::legend.battle.logic.Character character = this.battleManager.GetCharacter(attrTheOther.posID);
				int attribute = (int)cr.attribute;
				// The attribute is read from cr itself, not from the skill table.
				if (attribute == 2 || attribute == 6)
				{
					// Example: damageBase 400 and buffRangeValue 50 subtract 200. A value of 100
					// subtracts the whole base amount.
					attrTheOther.aaData.damage -= attrTheOther.aaData.damageBase*(fix64)(long)this.buffRangeValue/(fix64)100L;
					if (this.doAR!=ar)
					{
						this.doAR = ar;
						this.CreateAndSendSimpleDoBuffResult(ar, turn, cr);
					}
				}
			}
		}
	}
}
