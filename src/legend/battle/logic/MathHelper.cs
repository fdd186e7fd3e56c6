namespace legend.battle.logic
{
	/// <summary>
	/// Integer shares for the battle: value * rate / 100 (or / 1000), taken in long and cut toward
	/// zero, as the int arithmetic beside the calls does.
	/// </summary>
	public static class MathHelper
	{
		public static int Percentage(int value, int percent)
		{
			return (int)((long)value * percent / 100);
		}

		public static int ThousandPercentage(int value, int permille)
		{
			return (int)((long)value * permille / 1000);
		}
	}
}
