/// <summary>
/// Six character rarity tiers, valued 1 (Normal) up to 6.
/// </summary>
public enum ConstantCharacterRare
{
	Normal = 1,
	SuperNormal = 2,
	Rare = 3,
	SuperRare = 4,
	UltraRare = 5,
	MilllonRare = 6
}
