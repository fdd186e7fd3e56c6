/// <summary>
/// 觉醒石的相关数据
/// </summary>
public class AwakenStoneData : ResourceData
{
    /// <summary>
    /// Same shape as ArenaScoreData, but with its own fixed pair of name strings.
    /// </summary>
    public AwakenStoneData(int count)
        : base(count, "equipicon_blue", "icon_juexingshi")
    { }

}
