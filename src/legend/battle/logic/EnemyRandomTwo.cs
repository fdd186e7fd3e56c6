/*
 * Picks up to two distinct random enemies, alive and unstoned, from the opposing side using the
 * battle's shared random source. Manual targeting ignores the clicked slot and draws the same way.
 */
using System;
using System.Collections.Generic;
using g.utils;

namespace legend.battle.logic
{
	public class EnemyRandomTwo : Skill
	{
		public EnemyRandomTwo()
		{
		}

		public override TargetChooseType GetTargetChooseType()
		{
			return TargetChooseType.EnemyRandomTwo;
		}

		public override List<int> GetTargetsManually(int targetID, int charID)
		{
			return this.GetTargets(charID);
		}

		public override List<int> GetTargets(int charID)
		{
			List<int> allTargetsThatCouldBeSelected = this.GetAllTargetsThatCouldBeSelected(charID);
			List<int> list = new List<int>();
			for (int i = 0; i < 2; i++)
			{
				if (allTargetsThatCouldBeSelected.Count > 0)
				{
					GRandom random = this.battleManager.GetRandomG();
					int index = random.nextInt(0, allTargetsThatCouldBeSelected.Count);
					list.Add(allTargetsThatCouldBeSelected[index]);
					// Each chosen slot leaves the pool, so the second draw cannot repeat it. One
					// candidate gives one target, and none gives an empty list rather than null.
					allTargetsThatCouldBeSelected.Remove(allTargetsThatCouldBeSelected[index]);
				}
			}
			return list;
		}

		public override List<int> GetAllTargetsThatCouldBeSelected(int charID)
		{
			List<int> list = new List<int>();
			for (int i = 6 - charID / 6 * 6; i < 12 - charID / 6 * 6; i++)
			{
				Character character = this.battleManager.GetCharacter(i);
				if (!character.IsDeadOrStone())
				{
					list.Add(i);
				}
			}
			return list;
		}
	}
}
