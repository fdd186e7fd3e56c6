namespace legend.battle.logic
{
	/// <summary>
	/// Dungeon buff kinds (PDungeonBuf.bufId), the trevi types: the ones for one chosen character
	/// are those LogicDungeonTrevi asks a character for (1 hp, 9 mp, 10, 11); the others hold for
	/// the whole team (3 is the resurrection, applied outside the battle).
	/// </summary>
	public enum PDungeonBufType
	{
		DEF_HP = 1,
		FULL_HP = 2,
		FULL_DEF = 4,
		FULL_INT = 5,
		FULL_RES = 6,
		FULL_HP_UP = 7,
		FULL_SPD = 8,
		DEF_MP = 9,
		DEF_RES = 10,
		DEF_INT = 11,
	}
}
