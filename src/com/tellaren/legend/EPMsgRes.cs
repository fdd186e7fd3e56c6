namespace com.tellaren.legend
{
    /// <summary>
    /// Response ids (the request codes) of the smithy and six-man list.
    /// </summary>
    public enum EPMsgRes
    {
        GetSixManResponse = 1015,
        ForgeResponse = 1024,
    }
}
