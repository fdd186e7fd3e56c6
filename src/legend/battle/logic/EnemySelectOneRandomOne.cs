/*
 * Hits a chosen enemy plus one random other living, unstoned character from that enemy's side.
 * Automatic targeting asks the ordering AI for the main slot from the inherited candidate list,
 * while manual targeting takes the given slot directly. Both then add the random partner.
 */
using System;
using System.Collections.Generic;
using g.utils;

namespace legend.battle.logic
{
	public class EnemySelectOneRandomOne : Skill
	{
		public EnemySelectOneRandomOne()
		{
		}

		public override TargetChooseType GetTargetChooseType()
		{
			return TargetChooseType.EnemySelectOneRandomOne;
		}

		public override List<int> GetTargetsManually(int targetId, int charID)
		{
			List<int> list = new List<int>();
			List<int> list2 = new List<int>();
			// The scan covers the target's own six-slot side, so target 8 checks slots 6–11. The
			// target itself is added only if it is alive and unstoned.
			for (int i = targetId / 6 * 6; i < 6 + targetId / 6 * 6; i++)
			{
				Character character = this.battleManager.GetCharacter(i);
				if (!character.IsDeadOrStone())
				{
					if (i == targetId)
					{
						list.Add(i);
					}
					else
					{
						list2.Add(i);
					}
				}
			}
			if (list2.Count > 0)
			{
				int index = this.battleManager.GetRandomG().nextInt(0, list2.Count);
				list.Add(list2[index]);
			}
			return list;
		}

		public override List<int> GetTargets(int charID)
		{
			int num = -1;
			List<int> allTargetsThatCouldBeSelected = this.GetAllTargetsThatCouldBeSelected(charID);
			Character character = this.battleManager.GetCharacter(charID);
			// The AI is only asked when there is a candidate; otherwise null is returned.
			if (allTargetsThatCouldBeSelected.Count > 0)
			{
				num = this.GetTargetByOrderAILogic(character, allTargetsThatCouldBeSelected);
			}
			if (num == -1)
			{
				return null;
			}
			allTargetsThatCouldBeSelected = this.GetTargetsManually(num, charID);
			return allTargetsThatCouldBeSelected;
		}
	}
}
