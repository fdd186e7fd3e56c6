/// <summary>
/// Three element relation values: NotRelated 0, Restricter 1, BeRestricted 2.
/// </summary>
public enum ElementRestrictType
{
	NotRelated = 0,
	Restricter,
	BeRestricted
}
