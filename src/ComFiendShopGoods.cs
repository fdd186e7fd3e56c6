/*
 * Fills one goods cell: it sets the item image, then shows one material slot per material entry
 * with its required count, tinted by whether the player holds enough of that item.
 */
using System.Linq;
using Libra.Unity.UI;
using UnityEngine;
using UnityEngine.UI;

public class ComFiendShopGoods : ComIcon
{
    [SerializeField]
    private Image m_ImgItemIcon = null;                         /** 物品icon [SerializeField] */
    [SerializeField]
    private ComIcon[] m_IconMaterial = null;                    /** 材料…… [SerializeField] */
    private int m_PackageID;                                    /** 包裹id 赠品  **/
    /// <summary>
    /// 刷新 m_IconMaterial 材料数量 + m_ImgItemIcon 显示
    /// </summary>
    /// <param name="goodsData"></param>
    public void Refresh(FiendShopGoodsData goodsData)
    {
        PNGs.SetImage(m_ImgItemIcon, goodsData.IconName);

        // Slots beyond the number of entries in materialData are hidden.
        int materialCount = goodsData.materialData.Count();
        for (int i = 0; i < m_IconMaterial.Length; i++)
        {
            m_IconMaterial[i].gameObject.SetActive(i < materialCount);
            if (i >= materialCount)
                continue;
            LegendItemIcon icon = (LegendItemIcon)LegendItemIcon.Create(goodsData.materialData[i]);
            // The owned total is looked up by the material's template id, so materialData entries
            // must be BaseTxtItemData. For example, owning 3 of a required 5 picks the first
            // color, and owning 5 or more picks the second.
            string numColor = GameData.GetInstance().GetItemTotalByTemplateId((goodsData.materialData[i] as BaseTxtItemData).id) < goodsData.materialData[i].GetCount() ?
            /* 不足就红色 */        "FF8B3DFF"
            /* 足够就 白色 */ : "B0F68FFF";
            m_IconMaterial[i].SetupIcon(icon);
            m_IconMaterial[i].AddSubView("Num", new LegendSubNumIcon(goodsData.materialData[i].GetCount(), numColor));
            GameData.GetInstance().GetItemTotalByTemplateId((goodsData.materialData[i] as BaseTxtItemData).id);
        }
    }
}
