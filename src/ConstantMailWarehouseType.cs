/// <summary>
/// Kinds of attachment in a mail (PMailWarehouse.type), as UIMailBox's kind list reads them (hero 0, item 1).
/// </summary>
public class ConstantMailWarehouseType
{
    public const sbyte Hero = 0;
    public const sbyte Item = 1;
    public const sbyte Gold = 2;
    public const sbyte Gem = 3;
    public const sbyte ArenaScore = 4;
}
