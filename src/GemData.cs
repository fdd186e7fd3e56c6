/// <summary>
/// Gem amount passed to ResourceData with fixed frame and icon sprites.
/// </summary>
public class GemData : ResourceData
{
	public GemData(int count)
		: base(count, "equipicon_5", "icon_diamond")
	{
	}
}
