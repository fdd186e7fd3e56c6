/*
 * Picks one random enemy from the back row, or from the front row when no back-row enemy is alive
 * and unstoned, using the battle's shared random source. Manual selection ignores the clicked slot
 * and draws randomly too. Releasing the skill sets bFindTargetEveryTime before handing off to the
 * base release.
 */
using System;
using System.Collections.Generic;
using g.utils;

namespace legend.battle.logic
{
	public class EnemyRandomSingleInBackRowSelect : Skill
	{
		public EnemyRandomSingleInBackRowSelect()
		{
		}

		public override TargetChooseType GetTargetChooseType()
		{
			return TargetChooseType.EnemyRandomSingleInBackRow;
		}

		public override List<int> GetTargetsManually(int targetID, int charID)
		{
			return this.GetTargets(charID);
		}

		public override List<int> GetTargets(int charID)
		{
			List<int> allTargetsThatCouldBeSelected = this.GetAllTargetsThatCouldBeSelected(charID);
			List<int> list = new List<int>();
			if (allTargetsThatCouldBeSelected.Count > 0)
			{
				GRandom random = this.battleManager.GetRandomG();
				// The index is drawn over the candidate count. An empty candidate list returns
				// null instead of an empty list.
				int index = random.nextInt(0, allTargetsThatCouldBeSelected.Count);
				list.Add(allTargetsThatCouldBeSelected[index]);
			}
			else
			{
				list = null;
			}
			return list;
		}

		public override List<int> GetAllTargetsThatCouldBeSelected(int charID)
		{
			List<int> list = new List<int>();
			// The back row starts at 3 for a caster on 6–11 and at 9 otherwise, with the front row
			// at 0 or 6 as the fallback.
			int num = (charID >= 6) ? 3 : 9;
			int num2 = 0;
			for (int i = num; i < num + 3; i++)
			{
				Character character = this.battleManager.GetCharacter(i);
				if (!character.IsDeadOrStone())
				{
					list.Add(i);
					num2++;
				}
			}
			if (num2 == 0)
			{
				num = ((charID >= 6) ? 0 : 6);
				for (int i = num; i < num + 3; i++)
				{
					Character character2 = this.battleManager.GetCharacter(i);
					if (!character2.IsDeadOrStone())
					{
						list.Add(i);
					}
				}
			}
			return list;
		}

		public override void ReleaseSkill(Turn turn, Order o, ActionResult ar, Character c1, List<Character> c2List, int times)
		{
			this.bFindTargetEveryTime = true;
			base.ReleaseSkill(turn, o, ar, c1, c2List, times);
		}
	}
}
