namespace legend.ConstantEnum
{
    /// <summary>
    /// Arena reply codes by the names the arena screens use; each is its code in ProtocolID.
    /// </summary>
    public enum ProtocolConstant
    {
        PROTOCOL_ARENA_GET_RANK = ProtocolID.GET_ARENA_RANK,
        PROTOCOL_ARENA_SHOP_BUY_ITEM = ProtocolID.ARENA_SHOP_BUY_ITEM,
        PROTOCOL_ARENA_GET_ENEMY_FORMATION = ProtocolID.GET_ARENA_FORMATION,
    }
}
