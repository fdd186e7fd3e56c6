/// <summary>
/// Guild level types of the daily level table's type column, which the battle names apart from the other daily
/// levels.
/// </summary>
public static class TXTType
{
	public const int DAILYLEVEL_TYPE_GUILD_WELFARE = 10;
	public const int DAILYLEVEL_TYPE_GUILD_WELFARE_TEAM = 11;
	public const int DAILYLEVEL_TYPE_GUILD_ARENA = 12;
}
