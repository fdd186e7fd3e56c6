/*
 * Declares a skill that keeps every inherited targeting behavior unchanged.
 */
namespace legend.battle.logic
{
	public class EnemySingleSelect : Skill
	{
		public EnemySingleSelect()
		{
		}
	}
}
