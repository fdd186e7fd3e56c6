/// <summary>
/// 装备类型过滤器
/// </summary>
public class EquipmentFilter : TxtItemFilter
{
    /// <summary>
    /// Each value except All keeps only items of the matching ConstantItemType.
    /// </summary>
    public enum FilterType
    {
        All,    // 不过滤
        Helmet, // 保留护具
        Weapon, // 保留武器
        Armor,	// 保留战具
        Accessory,  // 保留饰品
    }

    private FilterType m_FilterType;
	public EquipmentFilter()
	{

	}
    public void SetFilter(FilterType filterType)
    {
        m_FilterType = filterType;
    }
    /// <summary>
    /// Is this IconView can be filter
    /// </summary>
    /// <param name="itemData"></param>
    /// <returns>false if this IconView can be displayed</returns>
    protected override bool IsFilter(BaseTxtItemData itemData)
    {
        switch (m_FilterType)
        {
            case FilterType.Helmet:// 护具
                return itemData.itemType != ConstantItemType.Helmet;
            case FilterType.Weapon:// 武器
                return itemData.itemType != ConstantItemType.Weapon;
            case FilterType.Armor: // 战具
                return itemData.itemType != ConstantItemType.Armor;
            case FilterType.Accessory: // 饰品
                return itemData.itemType != ConstantItemType.Accessory;
            case FilterType.All:
            default:
                return false;
        }
    }
}
