/*
 * Renders an item icon for equipment, text-defined items and gifts behind IItemData. OnView first
 * wires an optional long touch that opens the matching tips panel, then adds equipment extras (a
 * level sub-view and a small owner avatar). It then picks one of three layouts: quality frame with
 * item and sign images, a back-face quality frame alone, or a character-style layout when
 * ItemDisplayMode returns true. OnDestroy branches on ItemDisplayMode in the same way and destroys
 * images by the same names.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using Libra.Unity.UI;
using UnityEngine.UI;
using legend.battle.logic;
using Libra.Unity;

public class LegendItemIcon : LegendBaseIcon
{
    public bool displayLv = true;
    public bool displayNum;
    public bool enableLongTouchForDetail = true;
    /// <summary>
    /// Set by CreateBack; it selects the "_back" quality sprite and skips the item art and sign
    /// badge.
    /// </summary>
    public bool isBack;
    private IItemData m_ItemData;
    private bool m_DisableDetail;

    private LegendItemIcon(IItemData itemData, bool disableDetail)
    {
        m_ItemData = itemData;
        m_DisableDetail = disableDetail;
    }

    public override void OnView()
    {
        if (enableLongTouchForDetail)
        {
            // The type checks run in order EquipmentData, BaseTxtItemData, GiftData. Equipment and
            // text items also clear their "new" state and the "New" sub-view, while gifts only
            // open tips; any other type does nothing.
            ComLongTouchScript.Setup(comIcon.gameObject, delegate(GameObject a)
            {
                // Checked again at touch time, so turning the flag off after OnView silences a
                // handler that is already attached.
                if (enableLongTouchForDetail)
                {
                    if (m_ItemData is EquipmentData)
                    {
                        EquipmentData equipData = (EquipmentData)m_ItemData;
                        LegendRoot.GetInstance().ActiveObj(new LogicTipsEquipment(equipData));
                        GameData.GetInstance().SetEquipmentNotNew(equipData.PItem.id);
                        equipData.RefreshNew();
                        comIcon.RemoveSubView("New");
                    }
                    else if (m_ItemData is BaseTxtItemData)
                    {
                        LegendRoot.GetInstance().ActiveObj(new LogicTipsItem((BaseTxtItemData)m_ItemData));
                        GameData.GetInstance().SetItemNotNew(((BaseTxtItemData)m_ItemData).PItem.id);
                        ((BaseTxtItemData)m_ItemData).RefreshNew();
                        comIcon.RemoveSubView("New");
                    }
                    else if (m_ItemData is GiftData)
                    {
                        LegendRoot.GetInstance().ActiveObj(new LogicTipsItem((GiftData)m_ItemData));
                    }

                }
            });
        }
        // Equipment extras appear only when detail is allowed; in every other case the else branch
        // removes "lv" and any "subchar" child.
        if (!m_DisableDetail && m_ItemData is EquipmentData)
        {
            EquipmentData equipData = (EquipmentData)m_ItemData;
            if (displayLv)
            {
                comIcon.AddSubView("lv", new LegendSubLevelIcon((int)equipData.lv, equipData.isMaxlv));
            }

            // An existing "subchar" child is destroyed first, so repeated OnView calls leave at
            // most one owner avatar.
            var ex = comIcon.transform.FindChild("subchar");
            if (ex != null)
                UnityEngine.Object.DestroyImmediate(ex.gameObject);

            if (equipData.owner != null)
            {
                // The prefab is named "subchar" so later passes can find and remove it, and it
                // shows the owner's avatar at 0.35 scale, offset (25, -21).
                var charclone = Util3D.CreatePrefabGameObject("UI/Share/SubCharMask", string.Empty);
                charclone.name = "subchar";
                charclone.transform.parent = comIcon.gameObject.transform;

                var t = charclone.GetComponent<RectTransform>();

                var charimage = charclone.transform.FindChild("Avatar").GetComponent<Image>();
                IconHelper.SetImage(charimage, equipData.owner.avatarSpriteName);

                t.localScale = Vector2.one * 0.35f;
                t.anchoredPosition = new Vector2(25, -21);
            }


        }
        else
        {
            comIcon.RemoveSubView("lv");
            var oldSub = comIcon.transform.FindChild("subchar");
            if (oldSub != null)
                UnityEngine.Object.DestroyImmediate(oldSub.gameObject);
        }

        // "Pieces" is cleared on every pass and re-added only in the character-style layout for
        // Character_Pieces items.
        comIcon.RemoveSubView("Pieces");

        if (!m_ItemData.ItemDisplayMode())
        {
            var qualityImage = GetImage("Quality", true);
            qualityImage.rectTransform.anchoredPosition = new Vector2(1, 0);
            qualityImage.rectTransform.sizeDelta = new Vector2(102f, 103f);
            // The back face adds the "_back" suffix to the quality sprite name returned by the
            // item.
            if (isBack)
            {
                IconHelper.SetImage(qualityImage, m_ItemData.GetQualitySpriteName() + "_back");
            }
            else
            {
                IconHelper.SetImage(qualityImage, m_ItemData.GetQualitySpriteName());
            }
            // Quality at index 0 and, on the front face, item at 1 and sign at 2 keep the frame
            // behind the item art.
            qualityImage.transform.SetSiblingIndex(0);
            if(!isBack)
            {
                var itemImage = GetImage("Item", true);
                itemImage.rectTransform.anchoredPosition = new Vector2(0, 3);
                IconHelper.SetImage(itemImage, m_ItemData.GetItemSpriteName());
                // SetNativeSize sizes the item image to its sprite's own pixel size instead of a
                // fixed box.
                itemImage.SetNativeSize();
                itemImage.transform.SetSiblingIndex(1);

                var typeImage = GetImage("AbilityType", true);
                typeImage.gameObject.transform.SetSiblingIndex(2);
                typeImage.rectTransform.sizeDelta = new Vector2(21f, 21f);
                typeImage.rectTransform.anchoredPosition = new Vector2(-33, 34);
                IconHelper.SetImage(typeImage, m_ItemData.GetSignFrameIconSpriteName());
            }
		} else if(isBack){

			// A back face in display mode shows only the quality frame, with the same size and
			// offset as the normal layout.
			var qualityImage = GetImage("Quality", true);
			qualityImage.rectTransform.anchoredPosition = new Vector2(1, 0);
			qualityImage.rectTransform.sizeDelta = new Vector2(102f, 103f);
			IconHelper.SetImage(qualityImage, m_ItemData.GetQualitySpriteName() + "_back");
 
            
		} else {

            var avatarImage  = GetImage("Item", true);
            avatarImage.gameObject.transform.SetSiblingIndex(0);
            avatarImage.rectTransform.sizeDelta = new Vector2(94f, 94f);
            // The item sprite name is used as a number, so "7" is padded to "007" and becomes
            // "character007".
            IconHelper.SetImage(avatarImage,"character" + m_ItemData.GetItemSpriteName().PadLeft(3,'0'));
            avatarImage.color = new Color(1, 1, 1, 1);

            var qualityImage = GetImage("Quality", true);
			qualityImage.gameObject.transform.SetSiblingIndex (1);
			qualityImage.rectTransform.sizeDelta = new Vector2(107f, 107f);
			qualityImage.rectTransform.anchoredPosition = new Vector2(2, -2);

            // The same name is parsed as an int to build a level-1, self-owned CharacterData used
            // only to borrow its element and ability-type sprite names; a non-numeric name makes
            // int.Parse throw.
            int id = int.Parse(m_ItemData.GetItemSpriteName());
            CharacterData data = new CharacterData(id, 1, CharacterOwnership.Self, 0, null);
            IconHelper.SetImage(qualityImage, data.elementSpriteName);
			qualityImage.color = new Color(1, 1, 1, 1);


			var elementImage2 = GetImage ("AbilityType", true);
			elementImage2.gameObject.transform.SetSiblingIndex (2);
            elementImage2.rectTransform.sizeDelta = new Vector2(21f, 21f);
            elementImage2.rectTransform.anchoredPosition = new Vector2(-35, 35);
            // Gifts keep their own sign icon, and other items take the character's ability type.
            if (m_ItemData is GiftData)
            {
                IconHelper.SetImage(elementImage2, m_ItemData.GetSignFrameIconSpriteName());
            }
            else
            {
                IconHelper.SetImage(elementImage2, data.abilityTypeSpriteName);
            }
            qualityImage.color = new Color(1, 1, 1, 1);

            BaseTxtItemData  itemData = m_ItemData as BaseTxtItemData ;
            if (itemData != null)
            {
                if(itemData.itemType == ConstantItemType.Character_Pieces )
                {
                    comIcon.AddSubView("Pieces", new LegendSubPieces());
                }
            }
		}

    }

    public override void OnDestroy()
    {
        // ItemDisplayMode is called again here, so it must return the same value it gave during
        // OnView for the right images to be destroyed.
        if (!m_ItemData.ItemDisplayMode())
        {
            var qualityImage = GetImage("Quality", true);
            UnityEngine.Object.DestroyImmediate(qualityImage.gameObject);
            var itemImage = GetImage("Item", true);
            UnityEngine.Object.DestroyImmediate(itemImage.gameObject);
            if (m_ItemData is BaseTxtItemData) {
                var elementImage2 = GetImage("AbilityType", true);
                UnityEngine.Object.DestroyImmediate(elementImage2.gameObject);
            }
            // "lv" is removed under the same equipment, detail and displayLv conditions under
            // which OnView added it.
            if (m_ItemData is EquipmentData && !m_DisableDetail && displayLv)
            {
                comIcon.RemoveSubView("lv");
            }
        }
        else
        { 
            var itemImage = GetImage("Quality", true);
            UnityEngine.Object.DestroyImmediate(itemImage.gameObject);

            var avatarImage = GetImage("Item", true);
            UnityEngine.Object.DestroyImmediate(avatarImage.gameObject);


            var qualityImage = GetImage("AbilityType", true);
			UnityEngine.Object.DestroyImmediate(qualityImage.gameObject);

            // Removes the overlay that only the character-style layout adds.
            comIcon.RemoveSubView("Pieces");
        }

    }

    public static IconView Create(IItemData itemData, bool disableDetail = false)
    {
        LegendBaseIcon v = new LegendItemIcon(itemData, disableDetail);
        v.obj = itemData;
        return v;
    }

    /// <summary>
    /// Back-face icons always disable detail, so they get no level or owner avatar, and isBack is
    /// set before any OnView.
    /// </summary>
    public static IconView CreateBack(IItemData itemData)
    {
        var ico = new LegendItemIcon(itemData, true);
        ico.isBack = true;
        ico.obj = itemData;
		return ico;
    }

    /// <summary>
    /// One icon per entry with the same disableDetail; an empty list gives an empty list.
    /// </summary>
    public static List<IconView> Create(List<IItemData> itemDataList, bool disableDetail = false)
    {
        List<IconView> resList = new List<IconView>();
        foreach (IItemData itemData in itemDataList)
        {
            resList.Add(Create(itemData, disableDetail));
        }
        return resList;
    }

    public static List<IconView> Create(List<BaseTxtItemData> itemDataList, bool disableDetail = false)
    {
        List<IconView> resList = new List<IconView>();
        foreach (BaseTxtItemData itemData in itemDataList)
        {
            resList.Add(Create(itemData, disableDetail));
        }
        return resList;
    }

    /// <summary>
    /// NormalItemData entries are always created with detail enabled.
    /// </summary>
    public static List<IconView> Create(List<NormalItemData> itemDataList)
    {
        List<IconView> resList = new List<IconView>();
        foreach (BaseTxtItemData itemData in itemDataList)
        {
            resList.Add(Create(itemData, false));
        }
        return resList;
    }

    public static List<IconView> Create(List<EquipmentData> itemDataList, bool disableDetail = false)
    {
        List<IconView> resList = new List<IconView>();
        foreach (BaseTxtItemData itemData in itemDataList)
        {
            resList.Add(Create(itemData, disableDetail));
        }
        return resList;
    }
}
