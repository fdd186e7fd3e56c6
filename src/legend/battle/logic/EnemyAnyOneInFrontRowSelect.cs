/*
 * Offers the enemy front row as candidates, or the enemy back row when the front holds no one
 * alive and unstoned. The ordering AI picks one slot, which passes through the inherited
 * GetTargetsManually. A live misLeadPos on the caster overrides the candidate list.
 */
using System.Collections.Generic;

namespace legend.battle.logic
{
	public class EnemyAnyOneInFrontRowSelect : Skill
	{
		public EnemyAnyOneInFrontRowSelect()
		{
		}

		public override TargetChooseType GetTargetChooseType()
		{
			return TargetChooseType.EnemyAnyOneInFrontRow;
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
			// Caster 2 scans enemy front slots 6–8 and falls back to 9–11, while caster 7 scans
			// 0–2 and then 3–5.
			int num = (charID >= 6) ? 0 : 6;
			int num2 = 0;
			Character character = null;
			for (int i = num; i < num + 3; i++)
			{
				character = this.battleManager.GetCharacter(i);
				if (!character.IsDeadOrStone())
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
					character = this.battleManager.GetCharacter(i);
					if (!character.IsDeadOrStone())
					{
						list.Add(i);
					}
				}
			}
			character = this.battleManager.GetCharacter(charID);
			// This check runs after the fallback, so the override applies whichever row was used.
			if (character.misLeadPos != -1 && !this.battleManager.GetCharacter(character.misLeadPos).IsDead)
			{
				list.Clear();
				list.Add(character.misLeadPos);
			}
			return list;
		}
	}
}
