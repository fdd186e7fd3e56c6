/*
 * Conditions under which a buff takes effect, stored as fixed numeric codes with gaps at 4, 29 and
 * 30.
 */
namespace legend.battle.logic {
	
	/// <summary>
	/// Buff生效条件
	/// </summary>
	public enum BuffCondition
	{
		None = 1,
		Hit = 2,
		Critical = 3,
		/// <summary>
		/// Codes are not percentages: Percent10 is 5 and Percent5 is 27.
		/// </summary>
		Percent10 = 5,
		Percent15 = 6,
		Percent20 = 7,
		Percent25 = 8,
		Percent30 = 9,
		Percent35 = 10,
		Percent40 = 11,
		Percent45 = 12,
		Percent50 = 13,
		Percent55 = 14,
		Percent60 = 15,
		Percent65 = 16,
		Percent70 = 17,
		Percent75 = 18,
		Percent80 = 19,
		Percent85 = 20,
		Percent90 = 21,
		Percent95 = 22,
		Percent100 = 23,
		TargetDead = 24,
		TargetBurning = 25,
		HpLessThan50Percent = 26,
		Percent5 = 27,
		HpLessThan35Percent = 28,
		HitMiss = 31,
		Percent75AllTrigger = 32
	}
}
