/*
 * Filters items by type; a true result from IsFilter marks an item to filter out, so All keeps
 * every item.
 */
using Libra.Unity.UI;
using Libra.Unity;

public class NormalItemFilter : TxtItemFilter
{
    public enum FilterType
    {
        All,
        Transfer,
        CharPieces,
        EquipmentUpgrade,
        Others,
    }

    /// <summary>
    /// Holds All, the enum's first member, until SetFilter is called.
    /// </summary>
    private FilterType m_FilterType;

    public NormalItemFilter()
    {
    }

    public void SetFilter(FilterType filterType)
    {
        m_FilterType = filterType;
    }

    protected override bool IsFilter(BaseTxtItemData itemData)
    {
        switch (m_FilterType)
        {
            case FilterType.All:
                return false;
            case FilterType.Transfer:
                // Each single-type choice filters out every item whose type differs from it.
                return itemData.itemType != ConstantItemType.Transfer_Material;
            case FilterType.EquipmentUpgrade:
                return itemData.itemType != ConstantItemType.Equipment_Upgrade_Material;
            case FilterType.CharPieces:
                return itemData.itemType != ConstantItemType.Character_Pieces;
            // Others is the complement, so an item shows only when its type is none of the three
            // types above.
            case FilterType.Others:
                return itemData.itemType == ConstantItemType.Transfer_Material
                    || itemData.itemType == ConstantItemType.Equipment_Upgrade_Material
                    || itemData.itemType == ConstantItemType.Character_Pieces;
        }
        return false;
    }
}
