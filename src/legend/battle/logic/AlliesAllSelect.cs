using System.Collections.Generic;

namespace legend.battle.logic
{
	/// <summary>
	/// Hits every living slot of the caster's own side, caster included.
	/// </summary>
	public class AlliesAllSelect : Skill
	{
		public AlliesAllSelect()
		{
		}

		public override TargetChooseType GetTargetChooseType()
		{
			return TargetChooseType.AlliesAll;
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
			// charID / 6 * 6 is the caster's side base: caster 2 scans 0..5, caster 8 scans 6..11.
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
