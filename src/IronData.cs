/// <summary>
/// Count passed to ResourceData with fixed frame and icon sprites.
/// </summary>
public class IronData : ResourceData
{
	public IronData(int count)
		: base(count, "equipicon_white", "exp_001")
	{
	}
}
