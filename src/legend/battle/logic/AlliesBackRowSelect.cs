/*
 * Targets every living, non-stoned ally in the caster's back row and falls back to the caster's
 * front row when the whole back row is down. Manual and automatic targeting both return this same
 * list.
 */
using System.Collections.Generic;

namespace legend.battle.logic
{
	public class AlliesBackRowSelect : Skill
	{
		public AlliesBackRowSelect()
		{
		}

		public override TargetChooseType GetTargetChooseType()
		{
			return TargetChooseType.AlliesBackRow;
		}

		public override List<int> GetTargetsManually(int targetID, int charID)
		{
			return this.GetAllTargetsThatCouldBeSelected(charID);
		}

		public override List<int> GetTargets(int charID)
		{
			return this.GetAllTargetsThatCouldBeSelected(charID);
		}

		public override List<int> GetAllTargetsThatCouldBeSelected(int charID)
		{
			List<int> list = new List<int>();
			// The side base is 6 for IDs 6–11 and 0 otherwise, plus 3 for the back row. For
			// example, caster 7 scans slots 9, 10 and 11, and falls back to 6, 7 and 8.
			int num = ((charID >= 6) ? 6 : 0) + 3;
			int num2 = 0;
			Character character = null;
			for (int i = num; i < num + 3; i++)
			{
				character = this.battleManager.GetCharacter(i);
				if (!character.IsDeadOrStone())
				{
					list.Add(i);
					num2++;
				}
			}
			if (num2 == 0)
			{
				num = ((charID >= 6) ? 6 : 0);
				for (int i = num; i < num + 3; i++)
				{
					character = this.battleManager.GetCharacter(i);
					if (!character.IsDeadOrStone())
					{
						list.Add(i);
					}
				}
			}
			return list;
		}
	}
}
