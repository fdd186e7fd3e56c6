/*
 * Chooses one living ally other than the caster through the inherited ordering AI, and returns
 * null when the AI yields no pick.
 */
using System.Collections.Generic;

namespace legend.battle.logic
{
	public class AlliesSingleWithOutSelfSelect : Skill
	{
		public AlliesSingleWithOutSelfSelect()
		{
		}

		public override TargetChooseType GetTargetChooseType()
		{
			return TargetChooseType.AlliesSingleWithOutSelf;
		}

		public override List<int> GetTargets(int charID)
		{
			int num = -1;
			List<int> allTargetsThatCouldBeSelected = this.GetAllTargetsThatCouldBeSelected(charID);
			// The AI receives null instead of the caster character here, whereas
			// AlliesSingleSelect passes the caster.
			num = this.GetTargetByOrderAILogic(null, allTargetsThatCouldBeSelected);
			if (num == -1)
			{
				return null;
			}
			List<int> list = new List<int>();
			list.Add(num);
			return list;
		}

		public override List<int> GetAllTargetsThatCouldBeSelected(int charID)
		{
			List<int> list = new List<int>();
			for (int i = charID / 6 * 6; i < 6 + charID / 6 * 6; i++)
			{
				// The caster's own slot is skipped, so a side where only the caster is alive
				// yields an empty list.
				if (!this.battleManager.GetCharacter(i).IsDead && i != charID)
				{
					list.Add(i);
				}
			}
			return list;
		}
	}
}
