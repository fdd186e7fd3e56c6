namespace com.tellaren.legend.net.protocol
{
	/// <summary>
	/// Formation types (PBattleFormation.ftype) of the formation screens, by two names each: 0 the normal
	/// formation, 3 the arena attack formation (tournament), 4 infinity, 5 main character levels, 7 the fiend.
	/// The dungeon keeps 1 and 6 and the arena defence 2.
	/// </summary>
	public enum PBattleFormationType
	{
		NORMAL = 0,
		feCity = 0,
		REVIEW = 3,
		feArena = 3,
		feInfinity = 4,
		feMainCharacter = 5,
		SMUGGLE = 7,
		feDungeon = 7
	}
}
