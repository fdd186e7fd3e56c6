/*
 * Targets only the caster itself, provided it is not dead.
 */
using System.Collections.Generic;

namespace legend.battle.logic
{
	public class RoleSelf : Skill
	{
		public RoleSelf()
		{
		}

		public override TargetChooseType GetTargetChooseType()
		{
			return TargetChooseType.Self;
		}

		public override List<int> GetTargets(int charID)
		{
			return this.GetAllTargetsThatCouldBeSelected(charID);
		}

		public override List<int> GetAllTargetsThatCouldBeSelected(int charID)
		{
			List<int> list = new List<int>();
			Character character = this.battleManager.GetCharacter(charID);
			// A dead caster yields null rather than an empty list, and GetTargets passes that null
			// through unchanged.
			if (character.IsDead)
			{
				return null;
			}
			list.Add(charID);
			return list;
		}
	}
}
