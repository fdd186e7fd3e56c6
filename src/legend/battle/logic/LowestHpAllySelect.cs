/*
 * Targets the single living ally with the lowest current HP, the caster included. GetTargets
 * returns that slot, or null when no one on the side is alive.
 */
using System.Collections.Generic;

namespace legend.battle.logic
{
	public class LowestHpAllySelect : Skill
	{
		public LowestHpAllySelect()
		{
		}

		public override string GetSpriteName()
		{
			return "alliance_tech_1";
		}

		public override TargetChooseType GetTargetChooseType()
		{
			return TargetChooseType.TheLowestHPAlly;
		}

		public override List<int> GetTargets(int charID)
		{
			int num = -1;
			List<int> allTargetsThatCouldBeSelected = this.GetAllTargetsThatCouldBeSelected(charID);
			if (allTargetsThatCouldBeSelected.Count > 0)
			{
				num = allTargetsThatCouldBeSelected[0];
			}
			if (num == -1)
			{
				return null;
			}
			List<int> list = new List<int>();
			list.Add(num);
			return list;
		}

		public override List<int> GetAllTargetsThatCouldBeSelected(int charID)
		{
			List<int> list = new List<int>();
			// Starting at int.MaxValue means the first living ally's HP replaces it, and value
			// stays -1 only when no ally is alive.
			int num = int.MaxValue;
			int value = -1;
			for (int i = charID / 6 * 6; i < 6 + charID / 6 * 6; i++)
			{
				if (!this.battleManager.GetCharacter(i).IsDead)
				{
					// The strict comparison keeps the lowest slot among ties: HP 30 at slots 1 and
					// 4 picks slot 1.
					if (this.battleManager.GetCharacter(i).cAttribute.HP < num)
					{
						num = this.battleManager.GetCharacter(i).cAttribute.HP;
						value = i;
					}
				}
			}
			if (value != -1)
			{
				list.Add(value);
			}
			return list;
		}
	}
}
