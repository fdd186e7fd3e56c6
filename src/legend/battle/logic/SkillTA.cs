namespace legend.battle.logic
{
	/// <summary>
	/// Values of the skill table's tag_attack column.
	/// </summary>
	public static class SkillTA
	{
		/// <summary>
		/// A skill that must be handled: the only kind a confused character may use.
		/// </summary>
		public const int SkillTA_Need = 1;
	}
}
