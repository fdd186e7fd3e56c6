/*
 * Hits the entire enemy back row, or the enemy front row when no back-row enemy is alive and
 * unstoned. Manual and automatic targeting both return this list unchanged.
 */
using System.Collections.Generic;

namespace legend.battle.logic
{
	public class EnemyBackRowAttackSelect : Skill
	{
		public EnemyBackRowAttackSelect()
		{
		}

		public override TargetChooseType GetTargetChooseType()
		{
			return TargetChooseType.EnemyBackRow;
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
			// Caster 1 scans 9–11 and then 6–8, while caster 7 scans 3–5 and then 0–2. num2 only
			// counts hits so the code knows when to fall back.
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
