/// <summary>
/// Response ids (the request codes) that the gacha and card screens listen to.
/// </summary>
public class CommandList
{
    public const ushort CommonUpdate = 3;//UpdatePlayerData push
    public const ushort MsgUseItem = 1058;
    public const ushort MailItemInfo = 1090;
    public const ushort MsgGetGachaResponse = 1107;
    public const ushort MsgBuyGachaResponse = 1108;
}
