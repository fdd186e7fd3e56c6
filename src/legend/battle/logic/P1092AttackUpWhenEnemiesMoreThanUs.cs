/*
 * Adds an attack bonus while the living members of the holder's team are fewer than the living
 * enemies. Damage grows by buffRangeValue percent of base damage, and a result is sent once per
 * action result.
 */
using System.Collections.Generic;
using g = global::g;
using System.Runtime.CompilerServices;

namespace legend.battle.logic
{
	public class P1092AttackUpWhenEnemiesMoreThanUs : global::legend.battle.logic.Buff
	{
		public P1092AttackUpWhenEnemiesMoreThanUs()
		{
		}
		public override void SetTriggerType()
		{
			this.triggerType = global::legend.battle.logic.BuffTriggerType.NoTrigger;
		}
		public override void DoDamageAttributeBuffAsAttacker(global::legend.battle.logic.CharacterAttribute attrWhoHasBuff, global::legend.battle.logic.CharacterAttribute attrTheOther, global::legend.battle.logic.ActionResult ar, global::legend.battle.logic.CharacterResult cr)
		{
			List<global::legend.battle.logic.Character> characterList = this.battleManager.GetCharacterList();
			int num = 0;
			int num2 = 0;
			// The counts are rebuilt on every call, so deaths earlier in the battle are reflected.
			// num counts living allies and num2 counts living enemies.
			foreach (global::legend.battle.logic.Character current in characterList)
			{
				if (current.IsSameTeam(this.buffReceiver) && !current.IsDead)
				{
					num++;
				}
				else if (!current.IsSameTeam(this.buffReceiver) && !current.IsDead)
				{
					num2++;
				}
			}
			// Strict test: 2 allies against 3 enemies gives the bonus, while 3 against 3 does not.
			if (num<num2)
			{
				attrWhoHasBuff.aaData.damage += attrWhoHasBuff.aaData.damageBase*(fix64)(long)this.buffRangeValue/(fix64)100L;
				// doAR keeps repeated calls in the same action from sending duplicate results.
				if (this.doAR!=ar)
				{
					this.doAR = ar;
					this.CreateAndSendSimpleDoBuffResult(ar, null, cr);
				}
			}
		}
	}
}
