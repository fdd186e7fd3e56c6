using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows one text label named PlusLabel on an icon, with layout and style kept in fields. The long
/// constructor can override every field, while the short ones keep the defaults: a 120×40 box
/// anchored and pivoted at bottom centre, moved 8 units down, with white 20-point text and a black
/// outline. OnView applies the fields on each call, and OnDestroy destroys the label.
/// </summary>
public class LegendSubPlusIcon : LegendBaseIcon
{
    private string m_StrValue;
    private int fontSize = 20;
    private bool outline = true;
    private Color outlineColor = Color.black;
    private Color fontColor = Color.white;
    private Vector2 size = new Vector2(120, 40);
    private Vector2 pos = new Vector2(0, -8);
    private Vector2 anchorMin = new Vector2(0.5f, 0);
    /// <summary>
    /// Applied as the label's anchorMax in OnView.
    /// </summary>
    private Vector2 ahchorMax = new Vector2(0.5f, 0);
    private Vector2 pivot = new Vector2(0.5f, 0);

    public LegendSubPlusIcon(string str)
    {
        this.m_StrValue = str;
    }

    public LegendSubPlusIcon(int value)
    {
        // An int gets a leading plus sign, so 5 is shown as "+5".
        this.m_StrValue = "+"+value;
    }

     public LegendSubPlusIcon(
        string str, 
        Vector2 size,
        Vector2 pos,
        int fontSize,
        Color fontColor,
        bool outline,
        Color outlineColor,
        Vector2 anchorMin,
        Vector2 ahchorMax,
        Vector2 pivot
    )
    {
        this.m_StrValue = str;

        this.size =size;
        this.pos = pos;
        this.fontSize = fontSize;
        this.outline = outline;
        this.outlineColor = outlineColor;
        this.fontColor = fontColor;
        this.anchorMin = anchorMin;
        this.ahchorMax = ahchorMax;
        this.pivot = pivot;
    }

    override public void OnView()
    {
        Text text = GetText("PlusLabel");
        IconHelper.SetText(text, "AdobeHeitiStd-Regular_0");
        text.fontSize = fontSize;
        text.alignment = TextAnchor.MiddleCenter;
        text.rectTransform.sizeDelta = size;
  
        text.rectTransform.anchorMin = anchorMin;
        text.rectTransform.anchorMax = ahchorMax;
        text.rectTransform.pivot = pivot;
        text.rectTransform.anchoredPosition = pos;

        text.color = fontColor;
        // When outline is false, nothing is added, and an Outline already on the label is left as
        // it is.
        if (outline)
        {
            // Reuses an existing Outline so repeated OnView calls keep a single one.
            Outline ol = text.gameObject.GetComponent<Outline>();
            if (ol == null)
            {
                ol = text.gameObject.AddComponent<Outline>();
            }
            ol.effectColor = outlineColor;
        }
        text.text = m_StrValue;
    }

    override public void OnDestroy()
    {
        Text text = GetText("PlusLabel");
        GameObject.DestroyImmediate(text.gameObject);
    }
}
