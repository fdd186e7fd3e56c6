/// <summary>
/// Battle types (BattleOriginalInfo.BattleType) of the dungeon walk: the values of ConstantData.BT_NoBattle and
/// ConstantData.BT_DungeonBattle.
/// </summary>
public static class BATTLEMODEL
{
	public const int TYPE_NONE_BATTLE = ConstantData.BT_NoBattle;
	public const int TYPE_DUNGEON_BATTLE = ConstantData.BT_DungeonBattle;
}
