using System.Collections.Generic;

namespace legend.battle.logic
{
	/// <summary>
	/// Hits one column of the caster's own side: the chosen ally plus the slot in the other row
	/// of the same column.
	/// </summary>
	public class AlliesAnyColumnSelect : Skill
	{
		public AlliesAnyColumnSelect()
		{
		}

		public override TargetChooseType GetTargetChooseType()
		{
			return TargetChooseType.AlliesAnyColumn;
		}

		public override List<int> GetTargetsManually(int targetId, int charID)
		{
			List<int> list = new List<int>();
			if (!this.battleManager.GetCharacter(targetId).IsDead)
			{
				list.Add(targetId);
			}
			// Back-row slots (targetId / 3 % 2 == 1) pair with the slot 3 below, front-row ones
			// with the slot 3 above.
			int other = (targetId / 3 % 2 == 1) ? targetId - 3 : targetId + 3;
			if (!this.battleManager.GetCharacter(other).IsDead)
			{
				list.Add(other);
			}
			return list;
		}

		public override List<int> GetTargets(int charID)
		{
			List<int> allTargetsThatCouldBeSelected = this.GetAllTargetsThatCouldBeSelected(charID);
			Character character = this.battleManager.GetCharacter(charID);
			int num = this.GetTargetByOrderAILogic(character, allTargetsThatCouldBeSelected);
			if (num == -1)
			{
				return null;
			}
			return this.GetTargetsManually(num, charID);
		}

		public override List<int> GetAllTargetsThatCouldBeSelected(int charID)
		{
			List<int> list = new List<int>();
			for (int i = charID / 6 * 6; i < 6 + charID / 6 * 6; i++)
			{
				if (!this.battleManager.GetCharacter(i).IsDead)
				{
					list.Add(i);
				}
			}
			return list;
		}
	}
}
