/*
 * Gathers what an item's upgrade requires from the makeup table row keyed by the item's template
 * id: the gold cost and up to four material slots. It also records how many of the item, and of
 * each material, the player holds. Create is the only way in; it returns null when the item has no
 * makeup row, otherwise the private constructor reads the row again and fills the slots. The
 * properties compare each material's held count with its required count, either slot by slot,
 * across all slots, or across non-equipment slots only. ItemMaterial picks the first equipment
 * material.
 */
using UnityEngine;
using static g.txt.TXTFactory;
using legend.battle.logic;

/// <summary>
///  强化/进阶 数据
///  更新方式：每次进入界面重新创建改性数据
/// </summary>
public class MakeUpData
{
    #region variables
    private BaseTxtItemData m_ItemData;      // 物品
    private int m_CurCount;					// 当前拥有量
    private int m_GoldNeed;					// 强化或进阶需要的金币

    private BaseTxtItemData m_Material1;		// 材料1
    private BaseTxtItemData m_Material2;		// 材料2
    private BaseTxtItemData m_Material3;		// 材料3
    private BaseTxtItemData m_Material4;		// 材料4

    private int m_Material1Need;				// 材料1要求数量
    private int m_Material2Need;				// 材料2要求数量
    private int m_Material3Need;				// 材料3要求数量
    private int m_Material4Need;				// 材料4要求数量
    #endregion

    #region property
    /// <summary>
    /// count is the m_CurCount value taken in the constructor, not a live total.
    /// </summary>
    public BaseTxtItemData item
    {
        get { return m_ItemData; }
    }

    public int count
    {
        get { return m_CurCount; }
    }

    public int gold
    {
        get { return m_GoldNeed; }
    }

    public BaseTxtItemData material1
    {
        get
        {
            return m_Material1;
        }
    }

    public int material1Need
    {
        get
        {
            return m_Material1Need;
        }
    }

    /// <summary>
    /// An empty slot counts as enough. Example: need 5 with GetCount() 3 gives false, and need 5
    /// with 5 gives true.
    /// </summary>
    public bool isMaterial1Enough
    {
        get
        {
            if (m_Material1 == null)
            {
                return true;
            }
            else
            {
                return m_Material1Need <= m_Material1.GetCount();
            }
        }
    }

    public BaseTxtItemData material2
    {
        get
        {
            return m_Material2;
        }
    }

    public int material2Need
    {
        get
        {
            return m_Material2Need;
        }
    }

    public bool isMaterial2Enough
    {
        get
        {
            if (m_Material2 == null)
            {
                return true;
            }
            else
            {
                return m_Material2Need <= m_Material2.GetCount();
            }
        }
    }

    public BaseTxtItemData material3
    {
        get
        {
            return m_Material3;
        }
    }

    public int material3Need
    {
        get
        {
            return m_Material3Need;
        }
    }

    public bool isMaterial3Enough
    {
        get
        {
            if (m_Material3 == null) 
            {
                return true;
            }
            else
            {
                return m_Material3Need <= m_Material3.GetCount();
            }
        }
    }

    public BaseTxtItemData material4
    {
        get
        {
            return m_Material4;
        }
    }

    public int material4Need
    {
        get
        {
            return m_Material4Need;
        }
    }

    public bool isMaterial4Enough
    {
        get
        {
            if (m_Material4 == null)
            {
                return true;
            }
            else
            {
                return m_Material4Need <= m_Material4.GetCount();
            }
        }
    }

    /// <summary>
    /// 是否拥有足够数量的材料
    /// </summary>
    public bool isMaterialEnough
    {
        // Returns false as soon as any filled slot holds fewer than it needs, checking slots 1 to
        // 4 in order. With every slot empty the result is true.
        get
        {
            if (material1 != null && material1.GetCount() < material1Need)
            {
                return false;
            }
            if (material2 != null && material2.GetCount() < material2Need)
            {
                return false;
            }
            if (material3 != null && material3.GetCount() < material3Need)
            {
                return false;
            }
            if (material4 != null && material4.GetCount() < material4Need)
            {
                return false;
            }

            return true;
        }
    }

    /// <summary>
    /// 是否拥有足够同类物品材料（装备也属于同类物品材料）
    /// </summary>
    public bool isItemMaterialEnough
    {
        // Same check as isMaterialEnough, but slots holding EquipmentData are skipped, so only
        // non-equipment shortages make it false.
        get
        {
            if (material1 != null && !(material1 is EquipmentData) 
                && material1.GetCount() < material1Need)
            {
                return false;
            }
            if (material2 != null && !(material2 is EquipmentData) 
                && material2.GetCount() < material2Need)
            {
                return false;
            }
            if (material3 != null && !(material3 is EquipmentData)
                && material3.GetCount() < material3Need)
            {
                return false;
            }
            if (material4 != null && !(material4 is EquipmentData)
                && material4.GetCount() < material4Need)
            {
                return false;
            }

            return true;
        }
    }

    /// <summary>
    /// Returns the first slot, in order 1 to 4, whose material is EquipmentData, or null when no
    /// slot holds equipment.
    /// </summary>
    public BaseTxtItemData ItemMaterial
    {
        get
        {
            if (material1 != null && material1 is EquipmentData)
            {
                return material1;
            }
            if (material2 != null && material2 is EquipmentData)
            {
                return material2;
            }
            if (material3 != null && material3 is EquipmentData)
            {
                return material3;
            }
            if (material4 != null && material4 is EquipmentData)
            {
                return material4;
            }

            return null;
        }
    }
    #endregion

    #region function
    /// <summary>
    /// Returns null when the makeup table has no row for itemData.itemid, so callers must check the
    /// result. The constructor depends on this check because it dereferences the row without a null
    /// test.
    /// </summary>
    public static MakeUpData Create(BaseTxtItemData itemData)
    {
        TXTmakeup txtData = MakeUpReader.GetInstance().GetTable(itemData.itemid);

        if (txtData == null)
        {
            return null;
        }

        MakeUpData data = new MakeUpData(itemData);

        return data;
    }

    private MakeUpData(BaseTxtItemData itemData)
    {
        m_ItemData = itemData;               
        // The total held across all items that share this template id, queried from GameData once
        // at construction.
        m_CurCount = GameData.GetInstance().GetItemTotalByTemplateId(itemData.itemid);

        TXTmakeup makeUpData = MakeUpReader.GetInstance().GetTable(itemData.itemid);

        m_GoldNeed = makeUpData.need_gold;

        // A material id of 0 or less leaves that slot null and its need at 0. Each filled slot
        // gets an item object whose count is the player's held total of that material, narrowed to
        // short for Create.
        if (makeUpData.material_1 > 0)
        {
            m_Material1 = BaseTxtItemData.Create(makeUpData.material_1, (short)GameData.GetInstance().GetItemTotalByTemplateId(makeUpData.material_1),false,0);
            m_Material1Need = makeUpData.material_1_quantity;
        }
        if (makeUpData.material_2 > 0)
        {
            m_Material2 = BaseTxtItemData.Create(makeUpData.material_2, (short)GameData.GetInstance().GetItemTotalByTemplateId(makeUpData.material_2), false, 0);
            m_Material2Need = makeUpData.material_2_quantity;
        }
        if (makeUpData.material_3 > 0)
        {
            m_Material3 = BaseTxtItemData.Create(makeUpData.material_3, (short)GameData.GetInstance().GetItemTotalByTemplateId(makeUpData.material_3), false, 0);
            m_Material3Need = makeUpData.material_3_quantity;
        }
        if (makeUpData.material_4 > 0)
        {
            m_Material4 = BaseTxtItemData.Create(makeUpData.material_4, (short)GameData.GetInstance().GetItemTotalByTemplateId(makeUpData.material_4), false, 0);
            m_Material4Need = makeUpData.material_4_quantity;
        }
    }
    #endregion
}
