/*
 * Marks an icon as the current volunteer with a 104×104 background block, an 80×32 badge image and
 * a localized label. The block and the badge are each moved to the end of the sibling order, so
 * they draw over the icon's earlier children. OnDestroy destroys the same three children by the
 * same names.
 */
using UnityEngine;
using UnityEngine.UI;
using Libra.Unity.UI;

public class LegendSubVolunteerIcon : LegendBaseIcon
{
    override public void OnView()
    {
        Image block = GetImage("block", true);
        block.rectTransform.sizeDelta = new Vector2(104, 104);
        block.rectTransform.SetAsLastSibling();
        IconHelper.SetImage(block, "character_selectbg");

        Image img = GetImage("Setting", true);
        img.rectTransform.sizeDelta = new Vector2(80, 32);
        img.rectTransform.anchoredPosition = new Vector2(16, -35);
        // Moved after the block, so the badge draws on top of it.
        img.rectTransform.SetAsLastSibling();
        IconHelper.SetImage(img, "basic_pic_01");

        Text label = GetText("SettingFinish");
        // Called without a font name, unlike the other icons, which pass one.
        IconHelper.SetText(label);
        label.fontSize = 18;
        label.alignment = TextAnchor.MiddleCenter;
        label.rectTransform.sizeDelta = new Vector2(120, 40);
        label.rectTransform.anchorMin = new Vector2(0.5f, 0);
        label.rectTransform.anchorMax = new Vector2(0.5f, 0);
        label.rectTransform.pivot = new Vector2(0.5f, 0);
        // Anchored and pivoted at bottom centre, then moved 20 units right and 2 down.
        label.rectTransform.anchoredPosition = new Vector2(20, -2);

        label.color = new Color(0.96470588235294118f,0.96078431372549022f,0.68235294117647061f);
        // Reuses an existing Outline so repeated OnView calls keep a single one.
        Outline labelOutLine = label.gameObject.GetComponent<Outline>();
        if (labelOutLine == null)
        {
            labelOutLine = label.gameObject.AddComponent<Outline>();
        }
        labelOutLine.effectColor = new Color(0.6431372549019608f, 0.4627450980392157f, 0.2627450980392157f);
        label.text = LocalizationManager.GetInstance().GetString("${UI_SYS_53}");
    }

    /// <summary>
    /// Destroys the children that OnView creates.
    /// </summary>
    override public void OnDestroy()
    {
        Image block = GetImage("block", true);
        GameObject.DestroyImmediate(block.gameObject);
        Image img = GetImage("Setting", true);
        GameObject.DestroyImmediate(img.gameObject);
        Text text = GetText("SettingFinish");
        GameObject.DestroyImmediate(text.gameObject);
    }
}
