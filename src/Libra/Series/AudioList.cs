namespace Libra.Series
{
    /// <summary>
    /// Named sound effects.
    /// </summary>
    public enum AudioList
    {
        Cheers,
    }
}
