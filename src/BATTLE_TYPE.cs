/// <summary>
/// Battle types the dungeon formation tells apart: the value of ConstantData.BT_DungeonBattle.
/// </summary>
public enum BATTLE_TYPE
{
	BATTLE_TYPE_DUNGEON = ConstantData.BT_DungeonBattle
}
