/// <summary>
/// Prefab dependency kinds: none, material, shader, texture or prefab, valued 0 to 4.
/// </summary>
public enum PrefabDependencyType
{
	NONE = 0,
	MATERIAL = 1,
	SHADER = 2,
	TEXTURE = 3,
	PREFAB = 4
}
