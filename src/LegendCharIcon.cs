/*
 * Builds a square character icon on the shared comIcon view. OnView optionally hooks a long touch
 * that opens character tips and clears the "new" mark, adds level and star sub-views, and then
 * stacks avatar, element-frame and ability-type images with a "+N" label. OnDestroy destroys the
 * same three images and removes the level and star sub-views, so the image and sub-view names must
 * match between the two methods. Instances come only from the static Create overloads, which also
 * store the CharacterData in obj.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using Libra.Unity.UI;
using Libra.Unity;

public class LegendCharIcon : LegendBaseIcon
{
    /// <summary>
    /// When false, OnView skips the "lv" sub-view and OnDestroy skips removing it; it is read
    /// during those calls, so set it before OnView runs.
    /// </summary>
    public bool displayLv = true;
    /// <summary>
    /// Read only at the start of OnView; changing it afterwards neither attaches nor detaches the
    /// long-touch handler.
    /// </summary>
    public bool enableLongTouchForDetail = true;
    public CharacterData m_CharacterData;
    /// <summary>
    /// Fixed at construction; true suppresses the level and star sub-views in both OnView and
    /// OnDestroy.
    /// </summary>
    private bool m_DisableDetail;

    protected LegendCharIcon(CharacterData characterData, bool disableDetail)
    {
        m_CharacterData = characterData;
        m_DisableDetail = disableDetail;
    }

    public override void OnView()
    {
        if (enableLongTouchForDetail)
        {
            // The delegate opens the character tips panel, then marks the character not new in
            // GameData, refreshes the data's own flag and removes the "New" sub-view, so the badge
            // goes away on the first long touch.
            ComLongTouchScript.Setup(comIcon.gameObject, delegate(GameObject a)
            {
                {
                    LegendRoot.GetInstance().ActiveObj(new LogicTipsCharacter(m_CharacterData));
                    GameData.GetInstance().SetCharacterNotNew(m_CharacterData.PCharacter.id);
                    m_CharacterData.RefreshNew();
                    comIcon.RemoveSubView("New");
                }
            });
        }

        // disableDetail, or a tile without a character, drops the level and stars. OnDestroy
        // checks the same flags, so change both places together.
        if (!m_DisableDetail && m_CharacterData != null)
        {
            if (displayLv)
            {
                comIcon.AddSubView("lv", new LegendSubLevelIcon(m_CharacterData.lv, m_CharacterData.isMaxlv));
            }
            comIcon.AddSubView("star", new LegendSubStarIcon(m_CharacterData));
        }
        if (m_CharacterData != null)
        {
            var avatarImage = GetImage("Avatar", true);
            // Sibling indices 0, 1 and 2 put the avatar under the element frame and the frame
            // under the ability badge; the 107x107 frame is larger than the 94x94 avatar so it
            // borders it.
            avatarImage.gameObject.transform.SetSiblingIndex(0);
            avatarImage.rectTransform.sizeDelta = new Vector2(94f, 94f);
            IconHelper.SetImage(avatarImage, m_CharacterData.avatarSpriteName);
            avatarImage.color = new Color(1, 1, 1, 1);


            var elementImage = GetImage("Element", true);
            elementImage.gameObject.transform.SetSiblingIndex(1);
            elementImage.rectTransform.sizeDelta = new Vector2(107f, 107f);
            elementImage.rectTransform.anchoredPosition = new Vector2(2, -2);
            IconHelper.SetImage(elementImage, m_CharacterData.elementSpriteName);
            elementImage.color = new Color(1, 1, 1, 1);

			var elementImage2 = GetImage ("AbilityType", true);
			elementImage2.gameObject.transform.SetSiblingIndex (2);
            elementImage2.rectTransform.sizeDelta = new Vector2(21f, 21f);
            // The 21x21 badge is offset (-36, 36), left of and above the anchor.
            elementImage2.rectTransform.anchoredPosition = new Vector2(-36, 36);
            IconHelper.SetImage(elementImage2, m_CharacterData.abilityTypeSpriteName);
            elementImage.color = new Color(1, 1, 1, 1);



			int plus = m_CharacterData.plus;
			int maxPlus = m_CharacterData.maxPlus;

			// A plus of 3 gives the label "+3"; at 0 or below any earlier "PlusT" sub-view is
			// removed so a redrawn icon keeps no stale label.
			if (plus > 0) {

				var sub = new LegendSubPlusIcon("+" + plus.ToString (), new Vector2 (80f, 40f), new Vector2 (-20, -12), 24, Color.yellow, true,
					Color.black, new Vector2 (.0f, .5f), new Vector2 (.0f, .5f), new Vector2 (.0f, .5f));
				comIcon.AddSubView ("PlusT",sub);
			} else {
				comIcon.RemoveSubView ("PlusT");
			}
        }
    }

    public override void OnDestroy()
    {
        // DestroyImmediate removes the objects in this frame, before any later lookup by the same
        // names.
        var avatarImage = GetImage("Avatar", true);
        UnityEngine.Object.DestroyImmediate(avatarImage.gameObject);
        var elementImage = GetImage("Element", true);
        UnityEngine.Object.DestroyImmediate(elementImage.gameObject);
        var abilityTypeImage = GetImage("AbilityType", true);
        UnityEngine.Object.DestroyImmediate(abilityTypeImage.gameObject);

        if (!m_DisableDetail)
        {
            if (displayLv)
            {
                comIcon.RemoveSubView("lv");
            }
            comIcon.RemoveSubView("star");
        }
    }

    /// <summary>
    /// The returned view has displayLv and long touch on by default; callers may change them before
    /// OnView runs.
    /// </summary>
    public static IconView Create(CharacterData characterData, bool disableDetail = false)
    {
        LegendBaseIcon v = new LegendCharIcon(characterData, disableDetail);
        v.obj = characterData;
        return v;
    }

    /// <summary>
    /// Makes one icon per entry in list order with the same disableDetail; an empty list gives an
    /// empty list.
    /// </summary>
    public static List<IconView> Create(List<CharacterData> charDataList, bool disableDetail = false)
    {
        List<IconView> resList = new List<IconView>();
        foreach (CharacterData charData in charDataList)
        {
            resList.Add(Create(charData, disableDetail));
        }
        return resList;
    }
}
