/// <summary>
/// Energy amount passed to ResourceData with fixed frame and icon sprites.
/// </summary>
public class EnergyData : ResourceData
{
	public EnergyData(int count)
		: base(count, "equipicon_blue", "icon_action")
	{
	}
}
