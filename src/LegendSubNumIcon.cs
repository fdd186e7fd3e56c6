/*
 * Shows a count at an icon's lower right. The number and colour string given at construction go
 * through ConstantData.AddColorToTxt to make a colour-wrapped string. That string is written into
 * a right-anchored, outlined text element, which OnDestroy removes at once.
 */
using UnityEngine;
using UnityEngine.UI;
using Libra.Unity.UI;

/// <summary>
/// 获取装备右下侧添加数量
/// </summary>
public class LegendSubNumIcon : LegendBaseIcon
{
    private string m_LvValue;
    /// <summary>
    /// This is passed unchanged to ConstantData.AddColorToTxt and defaults to "FFFFFFFF".
    /// </summary>
    private string m_NumColor;

    public LegendSubNumIcon(int value, string numColor = "FFFFFFFF")
    {
        m_LvValue = string.Empty + value;
        m_NumColor = numColor;
    }

    public override void OnView()
    {
        Text txtValue = GetText("NumValue");
        IconHelper.SetText(txtValue);
        txtValue.fontSize = 20;
        txtValue.alignment = TextAnchor.MiddleRight;
        ContentSizeFitter fitter = txtValue.gameObject.GetComponent<ContentSizeFitter>();
        if (fitter == null)
        {
            fitter = txtValue.gameObject.AddComponent<ContentSizeFitter>();
        }
        fitter.horizontalFit = ContentSizeFitter.FitMode.MinSize;
        fitter.verticalFit = ContentSizeFitter.FitMode.MinSize;
        // The anchor sits at the parent's bottom-right and the pivot at the text's own
        // bottom-right. The right edge therefore stays 12 units in and 8 up, and the text grows
        // leftward as the number gets longer.
        txtValue.rectTransform.anchorMin = new Vector2(1, 0);
        txtValue.rectTransform.anchorMax = new Vector2(1, 0);
        txtValue.rectTransform.pivot = new Vector2(1, 0);
        txtValue.rectTransform.anchoredPosition = new Vector2(-12, 8);
        Outline outLine = txtValue.gameObject.GetComponent<Outline>();
        if (outLine == null)
        {
            outLine = txtValue.gameObject.AddComponent<Outline>();
        }
        outLine.effectColor = Color.black;

        // The colour markup wraps the digits before assignment, so the text component receives the
        // wrapped string.
        string txtColor = ConstantData.AddColorToTxt(string.Empty + m_LvValue, m_NumColor);
        txtValue.text = txtColor;
    }

    public override void OnDestroy() { 
         Text txtValue = GetText("NumValue");
         UnityEngine.GameObject.DestroyImmediate(txtValue.gameObject);
    }
}
