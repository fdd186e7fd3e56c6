namespace legend.battle.logic
{
	/// <summary>
	/// The reaction animations by their action names: ATK is the beaten reaction of an attack.
	/// </summary>
	public static class AnimationType
	{
		public const TargetAniType ATK = TargetAniType.Beaten;
	}
}
