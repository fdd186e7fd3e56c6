/*
 * Targets every living ally in the caster's own row of three, for both manual and automatic
 * selection.
 */
using System.Collections.Generic;

namespace legend.battle.logic
{
	public class AlliesSameRowSelect : Skill
	{
		public AlliesSameRowSelect()
		{
		}

		public override TargetChooseType GetTargetChooseType()
		{
			return TargetChooseType.AlliesSameRow;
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
			// Integer division rounds the ID down to its row start. Caster 4 gives 3, so slots 3,
			// 4 and 5 are checked, and the caster counts if alive.
			for (int i = charID / 3 * 3; i < 3 + charID / 3 * 3; i++)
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
