namespace legend
{
    /// <summary>
    /// Reply codes by the names the icon dialogs use; each is its code in ProtocolID.
    /// </summary>
    public enum LResponseType
    {
        Album = ProtocolID.NEW_ALBUM,
    }
}
