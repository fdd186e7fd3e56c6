/// <summary>
/// Reply codes the map screen listens for; each is its code in ProtocolID.
/// </summary>
public enum ProtocolPushType
{
    BATTLE = ProtocolID.BATTLE_RESULT,
    ON_QUICK = ProtocolID.QUICK_CLEAR,
    IAP_GIFT_INFO = ProtocolID.GET_IAP_GIFTS_INFO,
}
