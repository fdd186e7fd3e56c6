/// <summary>
/// Experience amount passed to ResourceData with fixed frame and icon sprites.
/// </summary>
public class ExpData : ResourceData
{
    public ExpData(int count)
        : base(count, "equipicon_white", "icon_EXP")
    {
    }
}
