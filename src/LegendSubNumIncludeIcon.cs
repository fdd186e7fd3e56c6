/*
 * Shows a "count/total" line at the bottom centre of an icon. Each number is coloured separately
 * through ConstantData.AddColorToTxt, and the two are joined by a plain slash. The result goes
 * into a centred, outlined text element, which OnDestroy removes at once.
 */
using UnityEngine;
using UnityEngine.UI;
using Libra.Unity.UI;

/// <summary>
/// 获取卡牌头像底部[出场：1/1 ]
/// </summary>
public class LegendSubNumIncludeIcon : LegendBaseIcon
{
    /// <summary>
    /// Shown left of the slash; nothing compares it with m_Total, so a count above the total is
    /// shown as given.
    /// </summary>
    private int m_Num;
    private int m_Total;
    /// <summary>
    /// Both colours default to "FFFFFFFF" and pass unchanged to AddColorToTxt, one for each side of
    /// the slash.
    /// </summary>
    private string m_NumColor;
    private string m_TotalColor;

    public LegendSubNumIncludeIcon(int num, int total, string numColor = "FFFFFFFF", string totalColor = "FFFFFFFF")
    {
        m_Num = num;
        m_Total = total;
        m_NumColor = numColor;
        m_TotalColor = totalColor;
    }

    public override void OnView()
    {
        Text txtVal = GetText("Include");
        IconHelper.SetText(txtVal);
        txtVal.fontSize = 20;
        txtVal.alignment = TextAnchor.MiddleCenter;

        ContentSizeFitter fitter = txtVal.gameObject.GetComponent<ContentSizeFitter>();
        if (fitter == null)
        {
            fitter = txtVal.gameObject.AddComponent<ContentSizeFitter>();
        }
        fitter.horizontalFit = ContentSizeFitter.FitMode.MinSize;
        fitter.verticalFit = ContentSizeFitter.FitMode.MinSize;
        // The bottom-centre anchor and pivot keep the line centred horizontally and 4 units above
        // the parent's bottom edge while the fitter resizes it to the text.
        txtVal.rectTransform.anchorMin = new Vector2(0.5f, 0);
        txtVal.rectTransform.anchorMax = new Vector2(0.5f, 0);
        txtVal.rectTransform.pivot = new Vector2(0.5f, 0);
        txtVal.rectTransform.anchoredPosition = new Vector2(0, 4);

        Outline outLine = txtVal.gameObject.GetComponent<Outline>();
        if (outLine == null)
        {
            outLine = txtVal.gameObject.AddComponent<Outline>();
        }
        outLine.effectColor = Color.black;

        string txtColor = ConstantData.AddColorToTxt(string.Empty + m_Num, m_NumColor);
        string txtColor2 = ConstantData.AddColorToTxt(string.Empty + m_Total , m_TotalColor);
        // The slash stays outside both coloured parts, so it takes the text element's own colour;
        // for 1 of 3, the result is the wrapped "1", then "/", then the wrapped "3".
        string txtColorAll = txtColor + "/" + txtColor2;
        txtVal.text = txtColorAll;

    }

    public override void OnDestroy()
    {
        Text txtVal = GetText("Include");
        UnityEngine.GameObject.DestroyImmediate(txtVal.gameObject);
    }
}
