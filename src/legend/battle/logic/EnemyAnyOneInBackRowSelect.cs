/*
 * Offers the enemy back row as candidates, or the enemy front row when no back-row enemy is alive
 * and unstoned. The inherited ordering AI chooses one slot, which then goes through the inherited
 * GetTargetsManually. When the AI returns -1, null is returned.
 */
using System.Collections.Generic;

namespace legend.battle.logic
{
	public class EnemyAnyOneInBackRowSelect : Skill
	{
		public EnemyAnyOneInBackRowSelect()
		{
		}

		public override TargetChooseType GetTargetChooseType()
		{
			return TargetChooseType.EnemyAnyOneInBackRow;
		}

		public override List<int> GetTargets(int charID)
		{
			int num = -1;
			List<int> allTargetsThatCouldBeSelected = this.GetAllTargetsThatCouldBeSelected(charID);
			Character character = this.battleManager.GetCharacter(charID);
			num = this.GetTargetByOrderAILogic(character, allTargetsThatCouldBeSelected);
			if (num == -1)
			{
				return null;
			}
			allTargetsThatCouldBeSelected = this.GetTargetsManually(num, charID);
			return allTargetsThatCouldBeSelected;
		}

		public override List<int> GetAllTargetsThatCouldBeSelected(int charID)
		{
			List<int> list = new List<int>();
			// The enemy back row starts at 3 for a caster on 6–11 and at 9 otherwise, and the
			// fallback uses the enemy front row at 0 or 6. num2 only counts hits to decide on the
			// fallback.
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
	}
}
