/// <summary>
/// Reply codes by the names the dungeon screens use; each is its code in ProtocolID.
/// </summary>
public enum opcodekey
{
    BATTLEFORMATION_SAVE = ProtocolID.SAVE_FORMATION,
    DUNGEON_EXIT_CHEST = ProtocolID.EXIT_DUNGEON_CHEST,
    DUNGEON_EVENT_SHOP_BUYITEM = ProtocolID.DUNGEON_EVENT_SHOP_BUY_ITEM,
    DUNGEON_ACTIVITY_EXIT_CHEST = ProtocolID.EXIT_DUNGEON_EVENT_CHEST,
}
