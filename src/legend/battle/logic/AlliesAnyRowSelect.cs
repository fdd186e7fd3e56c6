/*
 * Row-targeting skill for the caster's own side. GetTargets collects the living allies, lets
 * GetTargetByOrderAILogic pick one of them, and then GetTargetsManually widens that pick to its
 * full row of three slots.
 */
using System.Collections.Generic;

namespace legend.battle.logic
{
	/// <summary>
	/// Hits a whole row of the caster's own side, picked from any living ally.
	/// </summary>
	public class AlliesAnyRowSelect : Skill
	{
		public AlliesAnyRowSelect()
		{
		}

		public override TargetChooseType GetTargetChooseType()
		{
			return TargetChooseType.AlliesAnyRow;
		}

		public override List<int> GetTargetsManually(int targetId, int charID)
		{
			List<int> list = new List<int>();
			// Widens the chosen slot to its row: targetId 4 gives 3..5.
			for (int i = targetId / 3 * 3; i < targetId / 3 * 3 + 3; i++)
			{
				// Dead slots in the row are skipped, so the result can hold fewer than three
				// targets, or none.
				if (!this.battleManager.GetCharacter(i).IsDead)
				{
					list.Add(i);
				}
			}
			return list;
		}

		public override List<int> GetTargets(int charID)
		{
			List<int> allTargetsThatCouldBeSelected = this.GetAllTargetsThatCouldBeSelected(charID);
			Character character = this.battleManager.GetCharacter(charID);
			int num = this.GetTargetByOrderAILogic(character, allTargetsThatCouldBeSelected);
			// A pick of -1 means no target was found, and the caller gets null rather than an
			// empty list.
			if (num == -1)
			{
				return null;
			}
			return this.GetTargetsManually(num, charID);
		}

		public override List<int> GetAllTargetsThatCouldBeSelected(int charID)
		{
			List<int> list = new List<int>();
			// The loop starts at the caster's side base: caster 7 scans slots 6..11.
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
