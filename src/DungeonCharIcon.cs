/*
 * Draws a character portrait onto the view's ComIcon. OnView turns on touch and adds level and
 * star sub-views unless detail is disabled, then sets up Avatar, Element and AbilityType images
 * with fixed sizes, offsets and stacking order, and a "+N" label when plus is above 0. OnDestroy
 * destroys the three images and removes the detail sub-views under the same flag. Instances come
 * only from the static Create methods, which set obj to the CharacterData so that sort and select
 * handlers can map views back to their data.
 */
using System.Collections.Generic;

using Libra.Unity.UI;

using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 副本过程使用的角色头像Icon
/// </summary>
public class DungeonCharIcon : LegendBaseIcon
{
    public CharacterData m_CharacterData;
    private bool m_DisableDetail = false;   // 默认显示详细内容
    private bool m_LongTouchEnable = true;  // 默认长按有提示

    /// <summary>
    /// Protected, so instances are built through Create, which also sets obj.
    /// </summary>
    protected DungeonCharIcon(CharacterData characterData, bool disableDetail)
    {
        m_CharacterData = characterData;
        m_DisableDetail = disableDetail;
    }

    public override void OnView()
    {
        ComTapObject comTapObject = ComTapObject.SetupTouch(comIcon.gameObject, true);

        if (!m_DisableDetail)
        {
            comIcon.AddSubView("lv", new LegendSubLevelIcon(m_CharacterData.lv,m_CharacterData.isMaxlv));
            comIcon.AddSubView("star", new LegendSubStarIcon(m_CharacterData));
        }
        if (m_CharacterData != null)
        {
            Image imgAvatar = GetImage("Avatar", true);
            // Sibling indexes 0, 1 and 2 stack Avatar under Element under AbilityType, because
            // later siblings draw on top in Unity UI.
            imgAvatar.gameObject.transform.SetSiblingIndex(0);
            imgAvatar.rectTransform.sizeDelta = new Vector2(94f,94f);
            IconHelper.SetImage(imgAvatar, m_CharacterData.avatarSpriteName);
            imgAvatar.color = new Color(1f,1f,1f,1f);

            Image imgElement = GetImage("Element", true);
            imgElement.gameObject.transform.SetSiblingIndex(1);
            // The 107-square Element image is larger than the 94-square avatar and shifted (2,
            // -2), so it frames the portrait.
            imgElement.rectTransform.sizeDelta = new Vector2(107f, 107f);
            imgElement.rectTransform.anchoredPosition = new Vector2(2,-2);
            IconHelper.SetImage(imgElement, m_CharacterData.elementSpriteName);
            imgElement.color = new Color(1f, 1f, 1f, 1f);

            Image imgAbilityType = GetImage("AbilityType", true);
            imgAbilityType.gameObject.transform.SetSiblingIndex(2);
            imgAbilityType.rectTransform.sizeDelta = new Vector2(21,21);
            imgAbilityType.rectTransform.anchoredPosition = new Vector2(-36, 36);
            IconHelper.SetImage(imgAbilityType, m_CharacterData.abilityTypeSpriteName);
            imgElement.color = new Color(1f, 1f, 1f, 1f);

            int plus = m_CharacterData.plus;
            // For example, plus 3 shows "+3" under key "PlusT"; 0 or less removes any such label
            // left on this ComIcon.
            if (plus > 0)
            {
                LegendSubPlusIcon plusIcon = new LegendSubPlusIcon("+" + plus.ToString(),
                new Vector2(80, 40),new Vector2(-20,-12),24, Color.yellow, true, Color.black, new Vector2(0, 0.5f), new Vector2(0, 0.5f), new Vector2(0, 0.5f));
                comIcon.AddSubView("PlusT", plusIcon);
            }
            else
            {
                comIcon.RemoveSubView("PlusT");
            }
        }
    }

    public override void OnDestroy()
    {
        Image imgAvatar = GetImage("Avatar", true);
        GameObject.DestroyImmediate(imgAvatar.gameObject);
        Image imgElement = GetImage("Element", true);
        GameObject.DestroyImmediate(imgElement.gameObject);
        Image imgAbilityType = GetImage("AbilityType", true);
        GameObject.DestroyImmediate(imgAbilityType.gameObject);
        // Removes only what OnView added under the same flag.
        if (!m_DisableDetail)
        {
            comIcon.RemoveSubView("lv");
            comIcon.RemoveSubView("star");
        }
    }

    public static IconView Create(CharacterData characterData, bool disableDetail = false)
    {
        DungeonCharIcon dungeonCharIcon = new DungeonCharIcon(characterData, disableDetail);
        // obj is set so that handlers matching views by data Equals can find this view.
        dungeonCharIcon.obj = characterData;
        return dungeonCharIcon;
    }

    /// <summary>
    /// Each element uses the default disableDetail of false.
    /// </summary>
    public static List<IconView> Create(List<CharacterData> charDataList)
    {
        List<IconView> viewList = new List<IconView>();
        foreach (var charData in charDataList)
        {
            viewList.Add(Create(charData));
        }
        return viewList;
    }
}
