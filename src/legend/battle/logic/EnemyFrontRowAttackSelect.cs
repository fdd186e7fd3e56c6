/*
 * Hits the entire enemy front row and falls back to the enemy back row when the front has no one
 * alive and unstoned. This applies to both manual and automatic targeting, and a live misLeadPos
 * narrows the result to one slot.
 */
using System.Collections.Generic;

namespace legend.battle.logic
{
	public class EnemyFrontRowAttackSelect : Skill
	{
		public EnemyFrontRowAttackSelect()
		{
		}

		public override TargetChooseType GetTargetChooseType()
		{
			return TargetChooseType.EnemyFrontRow;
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
			// Caster 4 scans 6–8 first, and caster 10 scans 0–2 first.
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
			// A live misLeadPos replaces the whole row with that single slot, even after the
			// fallback. Without it, the list is empty when no enemy is eligible.
			if (character.misLeadPos != -1 && !this.battleManager.GetCharacter(character.misLeadPos).IsDead)
			{
				list.Clear();
				list.Add(character.misLeadPos);
			}
			return list;
		}
	}
}
