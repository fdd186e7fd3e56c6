/*
 * Draws a round character icon. A "mask" image carrying a Unity UI Mask component clips the
 * avatar, which is reparented under it, and a circular element frame sits above the mask. A "+N"
 * sub-view is added when the character has plus levels. A long touch, when enabled, opens the
 * character tips panel but leaves the "new" flag alone. OnDestroy destroys the avatar and element
 * images.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using Libra.Unity.UI;
using Libra.Unity;
using UnityEngine.UI;

public class LegendCircleCharIcon : LegendBaseIcon
{
    /// <summary>
    /// Read once in OnView; set it before the view is shown to disable the long-touch tips.
    /// </summary>
    public bool enableLongTouchForDetail = true;
    public CharacterData m_CharacterData;

    protected LegendCircleCharIcon(CharacterData characterData)
    {
        m_CharacterData = characterData;
    }

    public override void OnView()
    {
        if (enableLongTouchForDetail)
        {
            ComLongTouchScript.Setup(comIcon.gameObject, delegate(GameObject a)
            {
                LegendRoot.GetInstance().ActiveObj(new LogicTipsCharacter(m_CharacterData));
            });
        }
        if (m_CharacterData != null)
        {
            var maskImage = GetImage("Mask", true);
            maskImage.gameObject.transform.SetSiblingIndex(0);
            maskImage.rectTransform.sizeDelta = new Vector2(107f, 107f);
            Libra.Unity.UI.PNGs.SetImage(maskImage, "mask");
            // The Mask component clips its children to the mask sprite's shape, which is why the
            // avatar is moved under maskImage next.
            maskImage.gameObject.AddComponent<Mask>();
            maskImage.color = new Color(1, 1, 1, 1);

            var avatarImage = GetImage("Avatar", true);
            // Making the avatar a child of the mask puts it inside the clipped area; both are
            // 107x107 so the avatar fills the circle.
            avatarImage.gameObject.transform.parent = maskImage.transform;
            avatarImage.rectTransform.sizeDelta = new Vector2(107f, 107f);
            IconHelper.SetImage(avatarImage, m_CharacterData.avatarSpriteName);
            avatarImage.color = new Color(1, 1, 1, 1);


            var elementImage = GetImage("Element", true);
            elementImage.gameObject.transform.SetSiblingIndex(1);
            // The 116x116 frame is slightly larger than the 107 mask, so it rims the clipped
            // avatar, nudged by (2, -2).
            elementImage.rectTransform.sizeDelta = new Vector2(116, 116);
            elementImage.rectTransform.anchoredPosition = new Vector2(2, -2);
            IconHelper.SetImage(elementImage, m_CharacterData.circleElementSpriteName);
            elementImage.color = new Color(1, 1, 1, 1);

            int plus = m_CharacterData.plus;
            int maxPlus = m_CharacterData.maxPlus;
            // Same label as the square icon: plus 2 shows "+2", and zero or less removes any
            // existing "PlusT".
            if (plus > 0)
            {
                var sub = new LegendSubPlusIcon("+" + plus.ToString(), new Vector2(80f, 40f), new Vector2(-20, -12), 24, Color.yellow, true,
                        Color.black, new Vector2(.0f, .5f), new Vector2(.0f, .5f), new Vector2(.0f, .5f));
                comIcon.AddSubView("PlusT", sub);
            }
            else
            {
                comIcon.RemoveSubView("PlusT");
            }

        }

    }

    public override void OnDestroy()
    {
        var avatarImage = GetImage("Avatar", true);
        UnityEngine.Object.DestroyImmediate(avatarImage.gameObject);
        var elementImage = GetImage("Element", true);
        UnityEngine.Object.DestroyImmediate(elementImage.gameObject);
    }

    /// <summary>
    /// Also stores the data in obj; enableLongTouchForDetail starts on and can be switched off
    /// before OnView.
    /// </summary>
    public static IconView Create(CharacterData characterData)
    {
        LegendBaseIcon v = new LegendCircleCharIcon(characterData);
        v.obj = characterData;
        return v;
    }

    /// <summary>
    /// One icon per entry, in the order of the input list.
    /// </summary>
    public static List<IconView> Create(List<CharacterData> charDataList)
    {
        List<IconView> resList = new List<IconView>();
        foreach (CharacterData charData in charDataList)
        {
            resList.Add(Create(charData));
        }
        return resList;
    }
}
