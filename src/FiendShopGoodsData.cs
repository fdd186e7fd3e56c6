/*
 * Holds one fiend shop package: an integer package ID and a map from material item ID to quantity,
 * both given at construction. IconName maps IDs 1 to 4 to their icons, and any other ID falls back
 * to the weapon icon. materialData builds a fresh item list from the map on every read.
 */
using System.Collections.Generic;

/// <summary>
/// 魔神商城物品数据
/// </summary>
public class FiendShopGoodsData
{
    /// <summary>
    /// Values run from init = 0 to Wind = 4, the same integer range that IconName switches on for 1
    /// to 4.
    /// </summary>
    public enum FiendShopPackageID
    {
        init,
        Fire,
        Water,
        Ground,
        Wind
    }

    int m_PackageID;
    Dictionary<int, int> m_MaterialList;

    public FiendShopGoodsData(Dictionary<int, int> materialList, int id)
    {
        // Stores the caller's dictionary itself, so later changes to that dictionary show up in
        // materialData.
        m_MaterialList = materialList;
        m_PackageID = id;
    }

    public int PackageID
    {
        get
        {
            return m_PackageID;
        }
    }

    public string IconName
    {
        get 
        {
            switch (m_PackageID)
            {
                case 1:
                    return "icon_weapon";
                case 2:
                    return "icon_head";
                case 3:
                    return "icon_armor";
                case 4:
                    return "icon_hand";
                default:
                    return "icon_weapon";
            }
        }
    }

    /// <summary>
    /// 套装材料
    /// </summary>
    public List<IItemData> materialData
    {
        get
        {
            List<IItemData>  materialList = new List<IItemData>();
            foreach (int key in m_MaterialList.Keys)
            {
				// Each entry becomes one item whose count is the mapped quantity cast to short.
				// The order follows the dictionary's key enumeration.
				materialList.Add(BaseTxtItemData.Create(key, (short)m_MaterialList[key], false, 0));
            }
            return materialList;
        }
    }
}
