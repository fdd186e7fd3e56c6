/*
 * Declares a skill that reports the EnemySingleAnotherAttackLowestHPAfterKill choose type and
 * keeps all inherited targeting.
 */
namespace legend.battle.logic
{
	public class EnemySingleAnotherAttackLowestHpAfterKill : Skill
	{
		public EnemySingleAnotherAttackLowestHpAfterKill()
		{
		}

		public override TargetChooseType GetTargetChooseType()
		{
			return TargetChooseType.EnemySingleAnotherAttackLowestHPAfterKill;
		}
	}
}
