/// <summary>
/// Response ids (the request codes) of the shop screens.
/// </summary>
public class GameProtocol
{
    public const short NOTIFY_DATA_CHANGE = 3;//UpdatePlayerData push
    public const short BUY_ENERGY_RESPONSE = 1016;
    public const short BUY_CHARACTER_GRID_RESPONSE = 1019;
    public const short BUY_ITEM_GRID_RESPONSE = 1020;
    public const short GET_DUNGEON_MARKET_RESPONSE = 1049;
    public const short REFRESH_DUNGEON_MARKET_RESPONSE = 1050;
    public const short BUY_DUNGEON_MARKET_GOODS_RESPONSE = 1051;
    public const short BUY_ARENA_BATTLE_TIME_RESPONSE = 1062;
    public const short BUY_INFINITY_RESPONSE = 1085;
    public const short ENERGY_SHOP_BUY_ITEM_RESPONSE = 1117;
    public const short GET_EVENT_MARKET_RESPONSE = 1121;
    public const short EVENT_SHOP_BUY_ITEM_RESPONSE = 1122;
    public const short GET_ENERGY_MARKET_RESPONSE = 1123;
}
