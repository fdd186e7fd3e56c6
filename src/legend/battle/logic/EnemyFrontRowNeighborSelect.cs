/*
 * Picks two adjacent enemies: a front-row corner slot plus the middle slot of the same row.
 * Automatic targeting draws a random corner from the battle's random source, then tries the other
 * corner if the first yields nothing. After that it keeps redrawing back-row corners until some
 * slot comes back.
 */
using System.Collections.Generic;
using g.utils;

namespace legend.battle.logic
{
	public class EnemyFrontRowNeighborSelect : Skill
	{
		public EnemyFrontRowNeighborSelect()
		{
		}

		public override TargetChooseType GetTargetChooseType()
		{
			return TargetChooseType.EnemyAnyTwoInFrontRow;
		}

		public override List<int> GetTargetsManually(int targetId, int charID)
		{
			List<int> list = new List<int>();
			Character character = this.battleManager.GetCharacter(targetId);
			if (!character.IsDead)
			{
				list.Add(targetId);
			}
			// The middle slot is the row start plus 1. It is skipped when it is the target itself,
			// so a middle target yields at most one slot.
			int num = targetId / 3 * 3 + 1;
			character = this.battleManager.GetCharacter(num);
			if (!character.IsDead && num != targetId)
			{
				list.Add(num);
			}
			return list;
		}

		public override List<int> GetTargets(int charID)
		{
			List<int> list = new List<int>();
			GRandom random = this.battleManager.GetRandomG();
			int num = (charID >= 6) ? 0 : 6;
			// A drawn middle slot is moved one step to the right, onto a corner.
			int num2 = random.nextInt(num, num + 2);
			if (num2 % 3 == 1)
			{
				num2++;
			}
			list = this.GetTargetsManually(num2, charID);
			if (list.Count == 0)
			{
				// num + 1 - num2 + num + 1 mirrors the corner around the middle: with num 6,
				// corner 6 becomes 8 and corner 8 becomes 6.
				list = this.GetTargetsManually(num + 1 - num2 + num + 1, charID);
			}
			while (list.Count == 0)
			{
				// The back row is only tried once both front corners yield nothing, and each pass
				// redraws a back-row corner.
				num = ((charID >= 6) ? 3 : 9);
				num2 = random.nextInt(num, num + 2);
				if (num2 % 3 == 1)
				{
					num2++;
				}
				list = this.GetTargetsManually(num2, charID);
			}
			return list;
		}

		public override List<int> GetAllTargetsThatCouldBeSelected(int charID)
		{
			List<int> list = new List<int>();
			int num = (charID >= 6) ? 0 : 6;
			int num2 = 0;
			for (int i = num; i < num + 3; i++)
			{
				Character character = this.battleManager.GetCharacter(i);
				if (!character.IsDead)
				{
					list.Add(i);
					num2++;
				}
			}
			if (num2 == 0)
			{
				num = ((charID >= 6) ? 3 : 9);
				for (int i = num; i < num + 3; i++)
				{
					Character character2 = this.battleManager.GetCharacter(i);
					if (!character2.IsDead)
					{
						list.Add(i);
					}
				}
			}
			return list;
		}
	}
}
