/*
 * Shows a text label on an icon, under the child name Label unless SetName changes it. Its
 * defaults match LegendSubPlusIcon: a 120×40 box at bottom centre, moved 8 units down, with white
 * 20-point outlined text. Font size, colour, position and name are public, so callers can change
 * them before OnView applies them. GetBeforePos reads the text as drawn to work out a point to its
 * left.
 */
using UnityEngine;
using UnityEngine.UI;

public class LegendSubTxtIcon : LegendBaseIcon
{
    private string m_StrValue;
    public int fontSize = 20;
    private bool outline = true;
    private Color outlineColor = Color.black;
    public Color fontColor = Color.white;
    private Vector2 size = new Vector2(120, 40);
    public Vector2 pos = new Vector2(0, -8);
    private Vector2 anchorMin = new Vector2(0.5f, 0);
    private Vector2 ahchorMax = new Vector2(0.5f, 0);
    private Vector2 pivot = new Vector2(0.5f, 0);
    public string m_Name = "Label";

    public LegendSubTxtIcon(string str)
    {
        this.m_StrValue = str;
    }

    public LegendSubTxtIcon(int value)
    {
        // Plain decimal text with no plus sign, so 5 is shown as "5".
        this.m_StrValue = "" + value;
    }
	public LegendSubTxtIcon(int value,Vector2 pos)
	{
		this.m_StrValue = "" + value;
		this.pos = pos;
	}

    /// <summary>
    /// Call this before OnView, because OnView, GetBeforePos and OnDestroy all find the child by
    /// this name and would otherwise point at different children.
    /// </summary>
    public void SetName(string label)
    {
        m_Name = label;
    }
  

    override public void OnView()
    {            
        Text text = GetText(m_Name);
        IconHelper.SetText(text, "AdobeHeitiStd-Regular_0");
        text.fontSize = fontSize;
        text.alignment = TextAnchor.MiddleCenter;
        text.rectTransform.sizeDelta = size;
        text.rectTransform.anchorMin = anchorMin;
        text.rectTransform.anchorMax = ahchorMax;
        text.rectTransform.pivot = pivot;
        text.rectTransform.anchoredPosition = pos;

        text.color = fontColor;
        if (outline)
        {
            Outline ol = text.gameObject.GetComponent<Outline>();
            if (ol == null)
            {
                ol = text.gameObject.AddComponent<Outline>();
            }
            ol.effectColor = outlineColor;
        }
        text.text = m_StrValue;
    }

    /// <summary>
    /// Reads the label's current text and position, so it reflects OnView only when called after
    /// it. Example: preferredWidth 40 gives 34; with width 10, height 5 and position (0,-8), the
    /// result is (0,-8) minus (24,-5), which is (-24,-3).
    /// </summary>
    public Vector2 GetBeforePos(int width, int height)
    {
        Text text = GetText(m_Name);
        float textWidth = text.preferredWidth * 0.85f;
        // Any width below 15, such as a single short digit, is raised to 15.
        if(textWidth <15)
        {
            textWidth = 15;
        }
        return text.rectTransform.anchoredPosition - new Vector2(textWidth - width, -height);
    }

    override public void OnDestroy()
    {
        Text text = GetText(m_Name);
        GameObject.DestroyImmediate(text.gameObject);
    }
}
