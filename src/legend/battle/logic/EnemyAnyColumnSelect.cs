/*
 * Hits one enemy column, made of a front slot and the back slot three places behind it. Automatic
 * targeting collects living, non-stoned enemies, or only the caster's live misLeadPos slot. It
 * asks the inherited ordering AI for one slot and widens it to its column through
 * GetTargetsManually. The damage-ratio override scores whole columns by summing simulated damage
 * over max HP.
 */
using System.Collections.Generic;

namespace legend.battle.logic
{
	public class EnemyAnyColumnSelect : Skill
	{
		public EnemyAnyColumnSelect()
		{
		}

		public override TargetChooseType GetTargetChooseType()
		{
			return TargetChooseType.EnemyAnyColumn;
		}

		public override List<int> GetTargetsManually(int targetId, int charID)
		{
			List<int> list = new List<int>();
			Character character = this.battleManager.GetCharacter(targetId);
			if (!character.IsDead)
			{
				list.Add(targetId);
			}
			// targetId / 3 % 2 is 1 for back-row slots. Target 10 gives row 3, which is odd, so
			// its partner is 7; target 1 gives row 0, which is even, so its partner is 4.
			if (targetId / 3 % 2 == 1)
			{
				Character character2 = this.battleManager.GetCharacter(targetId - 3);
				if (!character2.IsDead)
				{
					list.Add(targetId - 3);
				}
			}
			else
			{
				Character character3 = this.battleManager.GetCharacter(targetId + 3);
				if (!character3.IsDead)
				{
					list.Add(targetId + 3);
				}
			}
			return list;
		}

		public override List<int> GetTargets(int charID)
		{
			int num = -1;
			List<int> allTargetsThatCouldBeSelected = this.GetAllTargetsThatCouldBeSelected(charID);
			Character character = this.battleManager.GetCharacter(charID);
			num = this.GetTargetByOrderAILogic(character, allTargetsThatCouldBeSelected);
			if (num == -1)
			{
				return null;
			}
			allTargetsThatCouldBeSelected = this.GetTargetsManually(num, charID);
			return allTargetsThatCouldBeSelected;
		}

		public override List<int> GetAllTargetsThatCouldBeSelected(int charID)
		{
			List<int> list = new List<int>();
			int num;
			for (num = 6 - charID / 6 * 6; num < 12 - charID / 6 * 6; num++)
			{
				if (!this.battleManager.GetCharacter(num).IsDeadOrStone())
				{
					list.Add(num);
				}
			}
			Character character = this.battleManager.GetCharacter(charID);
			// A live misLeadPos on the caster replaces the whole candidate list with that one
			// slot.
			if (character.misLeadPos != -1 && !this.battleManager.GetCharacter(character.misLeadPos).IsDead)
			{
				list.Clear();
				list.Add(character.misLeadPos);
			}
			return list;
		}

		protected override int GetMaxSimulateDamageHpRatioTarget(Character c, List<int> targets)
		{
			fix64[] array = new fix64[3];
			int[] array2 = new int[3];
			// Every column's representative starts as the first target, so a column with no target
			// still maps to a real slot.
			array2[0] = targets[0];
			array2[1] = array2[0];
			array2[2] = array2[0];
			for (int i = 0; i < targets.Count; i++)
			{
				Character character = this.battleManager.GetCharacter(targets[i]);
				fix64 rhs = (fix64)(long)c.GetSimulateDamage(character, this) / (fix64)(long)character.cAttribute.value[CharAttrType.MaxHP];
				if (character.HasBuff(BuffType.HolyShield))
				{
					rhs = (fix64)0L;
				}
				// The column index is the slot mod 3, and the last target seen in each column
				// becomes that column's representative.
				int num = targets[i] % 3;
				array[num] += rhs;
				array2[num] = targets[i];
			}
			// Ties resolve toward the lower column index.
			if (array[0] >= array[1])
			{
				if (array[0] >= array[2])
				{
					return array2[0];
				}
				return array2[2];
			}
			else
			{
				if (array[1] >= array[2])
				{
					return array2[1];
				}
				return array2[2];
			}
		}
	}
}
