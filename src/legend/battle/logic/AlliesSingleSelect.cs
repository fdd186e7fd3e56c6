/*
 * Chooses one living ally on the caster's six-slot side, the caster included, by passing that
 * candidate list and the caster to the inherited ordering AI.
 */
using System.Collections.Generic;

namespace legend.battle.logic
{
	public class AlliesSingleSelect : Skill
	{
		public AlliesSingleSelect()
		{
		}

		public override string GetSpriteName()
		{
			return "alliance_tech_1";
		}

		public override TargetChooseType GetTargetChooseType()
		{
			return TargetChooseType.AlliesSingle;
		}

		public override List<int> GetTargets(int charID)
		{
			int num = -1;
			List<int> allTargetsThatCouldBeSelected = this.GetAllTargetsThatCouldBeSelected(charID);
			Character character = this.battleManager.GetCharacter(charID);
			num = this.GetTargetByOrderAILogic(character, allTargetsThatCouldBeSelected);
			// An AI result of -1 means no pick, and the caller then gets null rather than an empty
			// list.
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
			// charID / 6 * 6 gives the side base of 0 or 6, so caster 8 scans slots 6–11.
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
