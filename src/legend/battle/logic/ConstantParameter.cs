namespace legend.battle.logic
{
	/// <summary>
	/// Battle constants of the 3D scene (aliased CP there). The arena kinds are the arena battle
	/// types the GamePlayer turn limit groups together (11, 12, 71, 72); the tower is infinity.
	/// </summary>
	public static class ConstantParameter
	{
		/// <summary>Characters per side: slots 0-5 and 6-11.</summary>
		public const int MAX_CHARACTER_TEAM_NUM = 6;

		public const int BATTLE_TYPE_ARENA_ACTIVE = 11;
		public const int BATTLE_TYPE_ARENA_PASSIVE = 12;
		public const int BATTLE_TYPE_ARENA_RIOT = 71;
		public const int BATTLE_TYPE_ARENA_REVENGE = 72;
		public const int BATTLE_TYPE_TOWER = 21;
		public const int BATTLE_TYPE_DUNGEON = 31;

		/// <summary>orderPacker.isVictory of a lost battle (a won one is 1).</summary>
		public const int BATTLE_RESULT_FAILED = 0;
	}
}
