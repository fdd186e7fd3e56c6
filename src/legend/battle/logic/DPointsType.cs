namespace legend.battle.logic
{
	/// <summary>
	/// Row types of the dungeon points-battle table (key type * 10000 + param).
	/// </summary>
	public enum DPointsType
	{
		COMBO_KILL = 1,
	}
}
