/*
 * Picks one random living, unstoned enemy from the whole opposing side, or takes the caster's live
 * misLeadPos slot when set, drawing from the battle's shared random source. Manual picks are
 * random as well. Releasing the skill sets bFindTargetEveryTime before the base release.
 */
using System;
using System.Collections.Generic;
using g.utils;

namespace legend.battle.logic
{
	public class EnemyRandomSingleSelect : Skill
	{
		public EnemyRandomSingleSelect()
		{
		}

		public override TargetChooseType GetTargetChooseType()
		{
			return TargetChooseType.EnemyRandomSingle;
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
				int index = random.nextInt(0, allTargetsThatCouldBeSelected.Count);
				list.Add(allTargetsThatCouldBeSelected[index]);
			}
			else
			{
				// No candidates gives null, not an empty list.
				list = null;
			}
			return list;
		}

		public override List<int> GetAllTargetsThatCouldBeSelected(int charID)
		{
			List<int> list = new List<int>();
			Character character = null;
			for (int i = 6 - charID / 6 * 6; i < 12 - charID / 6 * 6; i++)
			{
				character = this.battleManager.GetCharacter(i);
				// Slots whose cAttribute is null are skipped before the dead-or-stone check is
				// made.
				if (character.cAttribute != null && !character.IsDeadOrStone())
				{
					list.Add(i);
				}
			}
			character = this.battleManager.GetCharacter(charID);
			// With a live misLeadPos, the list holds only that slot, so the random draw has a
			// single choice.
			if (character.misLeadPos != -1 && !this.battleManager.GetCharacter(character.misLeadPos).IsDead)
			{
				list.Clear();
				list.Add(character.misLeadPos);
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
