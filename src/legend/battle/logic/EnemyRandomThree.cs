/*
 * Picks up to three distinct random enemies, alive and unstoned, from the opposing side, drawing
 * each from the battle's shared random source. Manual targeting ignores the clicked slot and does
 * the same.
 */
using System;
using System.Collections.Generic;
using g.utils;

namespace legend.battle.logic
{
	public class EnemyRandomThree : Skill
	{
		public EnemyRandomThree()
		{
		}

		public override TargetChooseType GetTargetChooseType()
		{
			return TargetChooseType.EnemyRandomThree;
		}

		public override List<int> GetTargetsManually(int targetID, int charID)
		{
			return this.GetTargets(charID);
		}

		public override List<int> GetTargets(int charID)
		{
			List<int> allTargetsThatCouldBeSelected = this.GetAllTargetsThatCouldBeSelected(charID);
			List<int> list = new List<int>();
			for (int i = 0; i < 3; i++)
			{
				if (allTargetsThatCouldBeSelected.Count > 0)
				{
					GRandom random = this.battleManager.GetRandomG();
					int index = random.nextInt(0, allTargetsThatCouldBeSelected.Count);
					list.Add(allTargetsThatCouldBeSelected[index]);
					// Removing by value after each draw prevents repeats, and since slot IDs are
					// unique, the drawn entry is the one removed. With only two candidates, the
					// third pass adds nothing, and with none the result is an empty list.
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
