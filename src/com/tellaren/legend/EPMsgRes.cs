namespace com.tellaren.legend
{
    /// <summary>
    /// Response ids (the request codes) of the smithy and six-man list.
    /// </summary>
    public enum EPMsgRes
    {
        GetSixManResponse = ProtocolID.GET_SIX_MAN,
        ForgeResponse = ProtocolID.FORGE,
    }
}
