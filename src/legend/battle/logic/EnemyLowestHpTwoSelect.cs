/*
 * Targets the two enemies with the lowest current HP among those alive and unstoned, and returns
 * them for both manual and automatic targeting.
 */
using System.Collections.Generic;

namespace legend.battle.logic
{
	public class EnemyLowestHpTwoSelect : Skill
	{
		public EnemyLowestHpTwoSelect()
		{
		}

		public override string GetSpriteName()
		{
			return "alliance_tech_1";
		}

		public override TargetChooseType GetTargetChooseType()
		{
			return TargetChooseType.EnemyHpLowestTwo;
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
			List<int> list2 = new List<int>();
			int num = (charID >= 6) ? 0 : 6;
			for (int i = num; i < 6 + num; i++)
			{
				if (!this.battleManager.GetCharacter(i).IsDeadOrStone())
				{
					list2.Add(i);
				}
			}
			// The code swaps whenever a later entry has strictly lower HP, so after pass j,
			// position j holds the lowest remaining HP. For example, HP 50, 20 and 80 at slots 6,
			// 7 and 8 yields 7 and then 6.
			for (int j = 0; j < list2.Count - 1; j++)
			{
				for (int k = j + 1; k < list2.Count; k++)
				{
					if (this.battleManager.GetCharacter(list2[k]).cAttribute.HP < this.battleManager.GetCharacter(list2[j]).cAttribute.HP)
					{
						int value = list2[j];
						list2[j] = list2[k];
						list2[k] = value;
					}
				}
			}
			// Fewer than two candidates gives a one-slot list or an empty list.
			if (list2.Count > 0)
			{
				list.Add(list2[0]);
				if (list2.Count > 1)
				{
					list.Add(list2[1]);
				}
			}
			return list;
		}
	}
}
