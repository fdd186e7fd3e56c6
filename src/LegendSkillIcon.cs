/*
 * Draws a skill icon from four images (avatar, element frame, type badge and range badge) and an
 * optional level label, all taken from an ISkillData. Every image goes through the private
 * SetImage, which uses a grey material when the icon was created greyed. OnDestroy destroys the
 * same four images and, when the label was shown, its text object.
 */
using Libra.Unity.UI;
using UnityEngine.UI;
using Libra.Unity;
using UnityEngine;

public class LegendSkillIcon : LegendBaseIcon
{
    private bool m_Grey;
    private bool m_HideLv;
    private ISkillData m_TxtSkillData;
    /// <summary>
    /// Built in the constructor only when grey is true and used only on that path.
    /// </summary>
    private Material m_GreyMaterial;
    private int fontSize = 20;

    private LegendSkillIcon(ISkillData skilData, bool hideLv, bool grey, int lvFontSize = 20)
    {
        m_TxtSkillData = skilData;
        m_HideLv = hideLv;
        m_Grey = grey;
        fontSize = lvFontSize;

        if (m_Grey)
        {
            // One grey material is made per greyed icon and shared by all four of its images.
            m_GreyMaterial = new Material(Shader.Find("UI/Default Grey"));
        }
    }

    public override void OnView()
    {
        var avatarImage = GetImage("Avatar", true);
        avatarImage.rectTransform.sizeDelta = new Vector2(88f, 88f);
        SetImage(avatarImage, m_TxtSkillData.GetIconSpriteName());

        var elementImage = GetImage("Element", true);
        elementImage.rectTransform.sizeDelta = new Vector2(106f, 98f);
        SetImage(elementImage, m_TxtSkillData.GetElementSpriteName());

        var typeImage = GetImage("Type", true);
        typeImage.rectTransform.sizeDelta = new Vector2(20f, 20f);
        typeImage.rectTransform.anchoredPosition = new Vector2(28, 36);
        SetImage(typeImage, m_TxtSkillData.GetTypeSpriteName());

        var rangeImage = GetImage("Range", true);
        rangeImage.rectTransform.sizeDelta = new Vector2(18f, 18f);
        rangeImage.rectTransform.anchoredPosition = new Vector2(37f, 17);
        SetImage(rangeImage, m_TxtSkillData.GetRangeSpriteName());

        if (!m_HideLv) 
        {

            
            var lvTxt = GetText("Level");
            IconHelper.SetText(lvTxt, "AdobeHeitiStd-Regular_0");
			lvTxt.fontSize = fontSize;
            lvTxt.alignment = TextAnchor.MiddleCenter;
            var outLine = lvTxt.gameObject.GetComponent<Outline>();
            // An existing Outline is reused, so calling OnView again does not stack outlines.
            if (outLine == null)
            {
                outLine = lvTxt.gameObject.AddComponent<Outline>();
            }
            outLine.effectColor = Color.black;
            // Pivot and anchors sit at the bottom center; with offset (0, -7), the 120x40 label's
            // bottom edge is 7 units below the icon's bottom.
            DecorateLabel(lvTxt.rectTransform, new Vector2(120,40), new Vector2(0, -7));
            // The text is the localized "${UI_CHA_27}" string followed directly by the skill
            // level, with no separator.
            lvTxt.text = ""+LocalizationManager.GetInstance().GetString("${UI_CHA_27}")+""+m_TxtSkillData.GetSkillLevel();

        }
    }

    /// <summary>
    /// Routes every image through the grey material when m_Grey is set, otherwise through the
    /// normal IconHelper path.
    /// </summary>
    private void SetImage(Image img, string spriteName)
    {
        if (m_Grey)
        {
            Libra.Unity.UI.PNGs.SetImage(img, spriteName, m_GreyMaterial);
        }
        else
        {
            IconHelper.SetImage(img, spriteName);
        }
    }

    public override void OnDestroy()
    {
        base.OnDestroy();
        var avatarImage = GetImage("Avatar", true);
        UnityEngine.Object.DestroyImmediate(avatarImage.gameObject);
        var elementImage = GetImage("Element", true);
        UnityEngine.Object.DestroyImmediate(elementImage.gameObject);
        var typeImage = GetImage("Type", true);
        UnityEngine.Object.DestroyImmediate(typeImage.gameObject);
        var rangeImage = GetImage("Range", true);
        UnityEngine.Object.DestroyImmediate(rangeImage.gameObject);

        // Matches the label creation in OnView: the "Level" text exists only when the level was
        // not hidden.
        if (!m_HideLv)
        {
            var lvTxt = GetText("Level");
            UnityEngine.Object.DestroyImmediate(lvTxt.gameObject);
        }
    }

    private void DecorateLabel(RectTransform rectTrans, Vector2 size, Vector2 offset)
    {
        rectTrans.sizeDelta = size;
        rectTrans.anchorMin = new Vector2(0.5f, 0f);
        rectTrans.anchorMax = new Vector2(0.5f, 0f);
        rectTrans.pivot = new Vector2(0.5f, 0f);
        rectTrans.anchoredPosition = offset;
    }

    /// <summary>
    /// The font size reaches only the level label; the default is 20.
    /// </summary>
    public static IconView Create(ISkillData skilData, bool hideLv = false, bool grey = false, int fontSize = 20)
    {
        IconView v = new LegendSkillIcon(skilData, hideLv, grey, fontSize);
        v.obj = skilData;
        return v;
    }
}
