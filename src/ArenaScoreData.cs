/// <summary>
/// ResourceData carrying a count plus two fixed name strings passed to the base constructor.
/// </summary>
public class ArenaScoreData : ResourceData
{
    public ArenaScoreData(int count)
        : base(count, "equipicon_white", "icon_jingjichangcoin")
    { }
}
