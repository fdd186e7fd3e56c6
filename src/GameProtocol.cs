/// <summary>
/// Response ids (the request codes) of the shop screens.
/// </summary>
public class GameProtocol
{
    /// <summary>
    /// Each constant is only another name for a ProtocolID value, so a handler registered under one
    /// shares its key with the request of that code, and two names with the same value would
    /// collide. Being const, the values are built into each caller when it compiles, so a changed
    /// ProtocolID needs its callers rebuilt.
    /// </summary>
    public const short NOTIFY_DATA_CHANGE = ProtocolID.PLAYER_DATA_UPDATED;
    public const short BUY_ENERGY_RESPONSE = ProtocolID.BUY_ENERGY;
    public const short BUY_CHARACTER_GRID_RESPONSE = ProtocolID.BUY_CHARACTER_GRID;
    public const short BUY_ITEM_GRID_RESPONSE = ProtocolID.BUY_ITEM_GRID;
    public const short GET_DUNGEON_MARKET_RESPONSE = ProtocolID.GET_DUNGEON_MARKET;
    public const short REFRESH_DUNGEON_MARKET_RESPONSE = ProtocolID.REFRESH_DUNGEON_MARKET;
    public const short BUY_DUNGEON_MARKET_GOODS_RESPONSE = ProtocolID.BUY_DUNGEON_MARKET_GOODS;
    public const short BUY_ARENA_BATTLE_TIME_RESPONSE = ProtocolID.BUY_ARENA_BATTLE_TIMES;
    public const short BUY_INFINITY_RESPONSE = ProtocolID.BUY_INFINITY_KEY;
    public const short ENERGY_SHOP_BUY_ITEM_RESPONSE = ProtocolID.ENERGY_SHOP_BUY_ITEM;
    public const short GET_EVENT_MARKET_RESPONSE = ProtocolID.GET_EVENT_MARKET;
    public const short EVENT_SHOP_BUY_ITEM_RESPONSE = ProtocolID.EVENT_SHOP_BUY_ITEM;
    public const short GET_ENERGY_MARKET_RESPONSE = ProtocolID.GET_ENERGY_MARKET;
}
