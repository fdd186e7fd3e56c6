namespace legend.battle.logic
{
	/// <summary>
	/// Row types of the dungeon points-rate table (key type * 10000 + param).
	/// </summary>
	public enum DParameterType
	{
		TURN = 1,
		DEAD = 2,
	}
}
