namespace com.tellaren.legend.net.protocol
{
	/// <summary>
	/// Formation types (PBattleFormation.ftype) of the formation screens, by two names each: 0 the normal
	/// formation, 1 the dungeon's (used by the fiend battle too), 3 the arena attack formation (used by the
	/// tournament), 4 infinity, 5 main character levels. The arena defence keeps 2 and the event dungeon 6.
	/// </summary>
	public enum PBattleFormationType
	{
		NORMAL = 0,
		feCity = 0,
		SMUGGLE = 1,
		feDungeon = 1,
		REVIEW = 3,
		feArena = 3,
		feInfinity = 4,
		feMainCharacter = 5
	}
}
