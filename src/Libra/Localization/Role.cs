namespace Libra.Localization
{
    /// <summary>
    /// Speaker ids of the story table's role columns that are not character ids: 0 is the narrator,
    /// 2000 and 2001 the player (shown with the player's name).
    /// </summary>
    public enum Role : short
    {
        Storytelling = 0,
        PLAYER_MAN = 2000,
        PLAYER_WOMAN = 2001
    }
}
