/*
 * Hits a whole enemy row of three. Automatic targeting gathers living, unstoned enemies, or only
 * the caster's live misLeadPos slot, and has the inherited ordering AI pick one.
 * GetTargetsManually then widens that pick to its row. The damage-ratio override scores the two
 * rows of the enemy side against each other.
 */
using System.Collections.Generic;

namespace legend.battle.logic
{
	public class EnemyAnyRowSelect : Skill
	{
		public EnemyAnyRowSelect()
		{
		}

		public override TargetChooseType GetTargetChooseType()
		{
			return TargetChooseType.EnemyAnyRow;
		}

		public override List<int> GetTargetsManually(int targetId, int charID)
		{
			List<int> list = new List<int>();
			// The row start is targetId / 3 * 3. Target 7 gives 6, so slots 6, 7 and 8 are taken
			// if not dead.
			for (int i = targetId / 3 * 3; i < targetId / 3 * 3 + 3; i++)
			{
				Character character = this.battleManager.GetCharacter(i);
				if (!character.IsDead)
				{
					list.Add(i);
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
			if (character.misLeadPos != -1 && !this.battleManager.GetCharacter(character.misLeadPos).IsDead)
			{
				list.Clear();
				list.Add(character.misLeadPos);
			}
			return list;
		}

		protected override int GetMaxSimulateDamageHpRatioTarget(Character c, List<int> targets)
		{
			fix64[] array = new fix64[2];
			int[] array2 = new int[2];
			// Both representatives start as the last target, so a row with no target still maps to
			// a real slot.
			array2[0] = targets[targets.Count - 1];
			array2[1] = array2[0];
			for (int i = 0; i < targets.Count; i++)
			{
				Character character = this.battleManager.GetCharacter(targets[i]);
				fix64 rhs = (fix64)(long)c.GetSimulateDamage(character, this) / (fix64)(long)character.cAttribute.value[CharAttrType.MaxHP];
				if (character.HasBuff(BuffType.HolyShield))
				{
					rhs = (fix64)0L;
				}
				// targets[i] / 3 % 2 sends slots 0–2 and 6–8 to bucket 0, and slots 3–5 and 9–11
				// to bucket 1. For example, slot 10 gives 3, which is odd, so it goes to bucket 1.
				int num = targets[i] / 3;
				array[num % 2] += rhs;
				array2[num % 2] = targets[i];
			}
			// Ties favor bucket 0.
			if (array[0] >= array[1])
			{
				return array2[0];
			}
			return array2[1];
		}
	}
}
