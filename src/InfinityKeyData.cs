/// <summary>
/// Count passed to ResourceData with fixed frame and icon sprites.
/// </summary>
public class InfinityKeyData : ResourceData
{
	public InfinityKeyData(int count)
		: base(count, "equipicon_blue", "icon_time")
	{
	}
}
