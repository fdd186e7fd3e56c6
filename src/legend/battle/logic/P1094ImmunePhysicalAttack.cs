/*
 * When the holder is the defender and the attacking skill's attribute is 1 or 5, the attacker's
 * damage is cut by buffRangeValue percent of base damage. Unlike P1093, the attribute comes from
 * the attacker's skill table.
 */
using g = global::g;
using System.Runtime.CompilerServices;

namespace legend.battle.logic
{
	public class P1094ImmunePhysicalAttack : global::legend.battle.logic.Buff
	{
		public P1094ImmunePhysicalAttack()
		{
		}
		public override void SetTriggerType()
		{
			this.triggerType = global::legend.battle.logic.BuffTriggerType.NoTrigger;
		}
		public override void DoDamageAttributeBuffAsDefender(global::legend.battle.logic.CharacterAttribute attrWhoHasBuff, global::legend.battle.logic.CharacterAttribute attrTheOther, global::legend.battle.logic.ActionResult ar, global::legend.battle.logic.CharacterResult cr, global::legend.battle.logic.Turn turn)
		{
			if (cr!=null)
			{
				// The attacker is looked up by posID. Its skill is chosen by cr.skillType and its
				// isMirroring flag, which gives the table's attrribute.
				global::legend.battle.logic.Character character = this.battleManager.GetCharacter(attrTheOther.posID);
				global::g.txt.TXTFactory.TXTskill skillTable = character.GetSkill((int)cr.skillType, character.isMirroring).skillTable;
				int attribute = skillTable.attrribute;
				if (attribute == 1 || attribute == 5)
				{
					// Example: damageBase 300 and buffRangeValue 40 subtract 120 from damage.
					attrTheOther.aaData.damage -= attrTheOther.aaData.damageBase*(fix64)(long)this.buffRangeValue/(fix64)100L;
					// doAR limits the simple result to one per action result.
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
