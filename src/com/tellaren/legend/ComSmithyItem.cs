/*
 * Renders one forge entry. SetItem builds an item icon with a count sub-view and sets the item
 * name. When the item has make-up data, it also switches the frame art, the Mask sub-view and the
 * rarity diamond, depending on whether enough materials are held. Items without make-up data keep
 * whatever frame, mask and diamond state the prefab or an earlier call left.
 */
using Libra.Unity.UI;
using UnityEngine;
using UnityEngine.UI;

namespace com.tellaren.legend
{
    public class ComSmithyItem : ComIcon
    {
        [SerializeField]
        private ComIcon m_IcomItem;
        [SerializeField]
        private Image m_ImgBG;
        [SerializeField]
        private Image m_ImgQualityDiamond;
        [SerializeField]
        private Image m_ImgNameFrame;
        [SerializeField]
        private Text m_TxtName;

        public void SetItem(BaseTxtItemData itemData)
        {
            LegendItemIcon icon = (LegendItemIcon)LegendItemIcon.Create(itemData, true);
            icon.enableLongTouchForDetail = false;
            m_IcomItem.SetupIcon(icon);
            m_IcomItem.AddSubView("num", new LegendSubNumIcon(itemData.GetCount(), "FFFFFFFF"));
            m_TxtName.text = itemData.name;


            if (itemData.makeUpData != null)
            {
                if (itemData.makeUpData.isMaterialEnough) //合成需要道具數量達標 
                {
                    // Clears any Mask sub-view that an earlier call in the not-enough branch
                    // added, since the same component can be set up again with a different item.
                    m_IcomItem.RemoveSubView("Mask");
                    PNGs.SetImage(m_ImgBG, "frame_active");
                    PNGs.SetImage(m_ImgNameFrame, "equipname_bg");
                    m_ImgQualityDiamond.gameObject.SetActive(true);
                    // Only the four listed rarities pick a diamond sprite; any other rarity leaves
                    // the diamond visible with its previous sprite.
                    switch (itemData.rare)
                    {
                        case ConstantItemRare.Good:
                            PNGs.SetImage(m_ImgQualityDiamond, "diamond_green");
                            break;
                        case ConstantItemRare.Excellent:
                            PNGs.SetImage(m_ImgQualityDiamond, "diamond_blue");
                            break;
                        case ConstantItemRare.Epic:
                            PNGs.SetImage(m_ImgQualityDiamond, "diamond_purple");
                            break;
                        case ConstantItemRare.Legend:
                            PNGs.SetImage(m_ImgQualityDiamond, "diamond_orange");
                            break;
                    }
                }
                else //合成需要道具數量未達標 
                {
                    // Adds the Mask sub-view and hides the diamond; the enough-materials branch
                    // reverses both.
                    m_IcomItem.AddSubView("Mask",new LegendSubMaskIcon());
                    //條件未達標時的 狀態
                    PNGs.SetImage(m_ImgBG, "frame_unactive");
                    PNGs.SetImage(m_ImgNameFrame, "equipname_bg2");
                    m_ImgQualityDiamond.gameObject.SetActive(false);
                }
            }
        }
    }
}
