/*
 * Targets every living character on the opposing side at once, whether chosen manually or
 * automatically, and supplies its own icon sprite name.
 */
using System.Collections.Generic;

namespace legend.battle.logic
{
	public class EnemyAllSelect : Skill
	{
		public EnemyAllSelect()
		{
		}

		public override TargetChooseType GetTargetChooseType()
		{
			return TargetChooseType.EnemyAll;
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
			// Subtracting the side base from 6 flips to the opposing side: caster 2 scans 6–11 and
			// caster 8 scans 0–5. Only IsDead is checked, so stoned enemies stay in the list.
			for (int i = 6 - charID / 6 * 6; i < 12 - charID / 6 * 6; i++)
			{
				Character character = this.battleManager.GetCharacter(i);
				if (!character.IsDead)
				{
					list.Add(i);
				}
			}
			return list;
		}

		public override string GetSpriteName()
		{
			return "icon_K4008";
		}
	}
}
