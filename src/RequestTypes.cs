/// <summary>
/// Reply ids the dungeon walk listens for; the values are those of ProtocolID.
/// </summary>
public enum RequestTypes
{
	TYPE_STATRTDUNGEONBATTLE = ProtocolID.START_DUNGEON_BATTLE,
	TYPE_GETDUNGEONMARKET = ProtocolID.GET_DUNGEON_MARKET,
	TYPE_CLEARDUNGEONFORMATION = ProtocolID.CLEAR_DUNGEON_FORMATION
}
