/// <summary>
/// Kinds of attachment in a mail (PMailWarehouse.type).
/// </summary>
public class ConstantMailWarehouseType
{
    public const sbyte Hero = 1;
    public const sbyte Item = 2;
    public const sbyte Gold = 3;
    public const sbyte Gem = 4;
    public const sbyte ArenaScore = 5;
}
