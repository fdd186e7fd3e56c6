/// <summary>
/// Five item rarity tiers, valued 1 (Normal) to 5 (Legend).
/// </summary>
public enum ConstantItemRare
{
	Normal = 1,
	Good = 2,
	Excellent = 3,
	Epic = 4,
	Legend = 5
}
