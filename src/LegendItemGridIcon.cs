/*
 * Shows an empty equipment slot. OnView removes tap and long-touch handling from comIcon and sets
 * one "Avatar" image to a slot frame chosen by item type. Helmet, weapon, armor and accessory each
 * get their own 98x99 frame. Any other type, including the Resource default, gets a generic 97x98
 * empty frame.
 */
using UnityEngine;
using System;
using Libra.Unity.UI;
using UnityEngine.UI;
using Libra.Unity;

public class LegendItemGridIcon : LegendBaseIcon
{
    private ConstantItemType m_ItemType;

    public LegendItemGridIcon(ConstantItemType itemType)
    {
        m_ItemType = itemType;
    }

    /// <summary>
    /// Resource matches none of the equipment cases, so this form always draws the generic empty
    /// frame.
    /// </summary>
    public LegendItemGridIcon()
    {
        this.m_ItemType = ConstantItemType.Resource;
    }

    public override void OnView()
    {
        // With both handlers cleared, the slot reacts to neither taps nor long touches.
        ComTapObject.UnsetupTouch(comIcon.gameObject);
        ComLongTouchScript.Unsetup(comIcon.gameObject);
        Vector2 size = Vector2.zero;
        string spriteName = string.Empty;
        switch (m_ItemType)
        {
            case ConstantItemType.Helmet:
                size = new Vector2(98f, 99f);
                spriteName = "iconframe_toukui";
                break;
            case ConstantItemType.Weapon:
                size = new Vector2(98f, 99f);
                spriteName = "iconframe_weapon";
                break;
            case ConstantItemType.Armor:
                size = new Vector2(98f, 99f);
                spriteName = "iconframe_kaijia";
                break;
            case ConstantItemType.Accessory:
                size = new Vector2(98f, 99f);
                spriteName = "iconframe_shipin";
                break;
            default:
            {
                size = new Vector2(97f, 98f);
                spriteName = "equip_empty";
            }
                break;
        }
        var avatarImage = GetImage("Avatar", true);
        avatarImage.rectTransform.sizeDelta = size;
        IconHelper.SetImage(avatarImage, spriteName);
    }

    public override void OnDestroy()
    {
        // Runs the base teardown first, then destroys the slot image.
        base.OnDestroy();
        var avatarImage = GetImage("Avatar", true);
        UnityEngine.Object.DestroyImmediate(avatarImage.gameObject);
    }
}
