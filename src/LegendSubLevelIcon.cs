/*
 * Shows a level label made of two text elements placed side by side from the right. OnView first
 * builds the value text, then places the caption text against the value's measured width. That
 * order matters, because the caption's position needs the value text to hold its final string and
 * font. The parameterless constructor shows a localized string with the splash effect, while the
 * other shows a number in plain white by default. OnDestroy removes both named text elements at
 * once.
 */
using System.Text;
using UnityEngine;
using UnityEngine.UI;
using Libra.Unity.UI;

/// <summary>
/// 获取装备等级标识
/// </summary>
public class LegendSubLevelIcon : LegendBaseIcon
{
    /// <summary>
    /// This is the text shown as the level value, fixed at construction.
    /// </summary>
    private string m_LvValue;
    /// <summary>
    /// This chooses between the SplashTextScript colour effect and plain white text.
    /// </summary>
    private bool m_Splash;

    public LegendSubLevelIcon()
    {
        // Used when no numeric level is given, with the splash effect on.
        m_LvValue = LocalizationManager.GetInstance().GetString("${UI_EQU_39}");
        m_Splash = true;
    }

    public LegendSubLevelIcon(int value,bool splashValue = false)
    {
        m_LvValue = string.Empty + value;
        m_Splash = splashValue;
    }

    /// <summary>
    /// Looks up the value text on each read, by the name that CreateLvValue and OnDestroy also use.
    /// </summary>
    public Text txtLv
    {
        get {
            return GetText("LvValue");
        }
    }

    public override void OnView()
    {
        Text txtValue = CreateLvValue();
        CreateLvText(txtValue);
    }

    public override void OnDestroy()
    {
        Text txtValue = GetText("LvValue");
        UnityEngine.GameObject.DestroyImmediate(txtValue.gameObject);

        Text txtIco = GetText("LvTxt");
        UnityEngine.GameObject.DestroyImmediate(txtIco.gameObject);
    }

    private Text CreateLvValue()
    {
        Text txtValue = GetText("LvValue");
        IconHelper.SetText(txtValue, "AdobeHeitiStd-Regular_0");
        txtValue.fontSize = 18;
        txtValue.alignment = TextAnchor.MiddleLeft;
        txtValue.text = m_LvValue;

        ContentSizeFitter fitter = txtValue.gameObject.GetComponent<ContentSizeFitter>();
        if (fitter == null)
        {
            fitter = txtValue.gameObject.AddComponent<ContentSizeFitter>();
        }
        fitter.horizontalFit = ContentSizeFitter.FitMode.MinSize;
        fitter.verticalFit = ContentSizeFitter.FitMode.MinSize;
        txtValue.rectTransform.anchorMin = new Vector2(1, 0);
        txtValue.rectTransform.anchorMax = new Vector2(1, 0);
        // Anchored at the parent's bottom-right with a top-right pivot, the value's right edge
        // sits 68 units left of the parent's right edge and its top sits 32 units above the
        // bottom.
        txtValue.rectTransform.pivot = new Vector2(1, 1);
        txtValue.rectTransform.anchoredPosition = new Vector2(-68, 32);

        Outline outLine = txtValue.gameObject.GetComponent<Outline>();
        if (outLine == null)
        {
            outLine = txtValue.gameObject.AddComponent<Outline>();
        }
        outLine.effectColor = Color.black;

        // The splash branch adds or reuses the effect and sets its green colour range. The other
        // branch removes any effect left from an earlier OnView and sets white, so a reused text
        // element does not keep its old look.
        if(m_Splash)
        {
            SplashTextScript splashTxt = txtValue.gameObject.GetComponent<SplashTextScript>();
            if (splashTxt == null)
            {
                splashTxt = txtValue.gameObject.AddComponent<SplashTextScript>();
            }
            splashTxt.startColor = new Color(150 / 255.0f, 1, 0);
            splashTxt.endColor = new Color(77 / 255.0f, 192 / 255.0f, 0);
        }
        else
        {
            SplashTextScript splashTxt = txtValue.gameObject.GetComponent<SplashTextScript>();
            if (splashTxt != null)
            {
                GameObject.DestroyImmediate(splashTxt);
            }
            txtValue.color = Color.white;
        }
         return txtValue;
    }

    private void CreateLvText(Text txtValue)
    {
        Text lvTxt = GetText("LvTxt");
        IconHelper.SetText(lvTxt, "AdobeHeitiStd-Regular_0");
        lvTxt.fontSize = 18;
        lvTxt.alignment = TextAnchor.MiddleLeft;
        lvTxt.text = LocalizationManager.GetInstance().GetString("${UI_CHA_27}");
        ContentSizeFitter fitter = lvTxt.gameObject.GetComponent<ContentSizeFitter>();
        if (fitter == null)
        {
            fitter = lvTxt.gameObject.AddComponent<ContentSizeFitter>();
        }
        fitter.horizontalFit = ContentSizeFitter.FitMode.MinSize;
        fitter.verticalFit = ContentSizeFitter.FitMode.MinSize;
        lvTxt.rectTransform.anchorMin = new Vector2(1, 0);
        lvTxt.rectTransform.anchorMax = new Vector2(1, 0);
        lvTxt.rectTransform.pivot = new Vector2(1, 1);
        // The caption is shifted left of the value by the value's preferred width, so both end up
        // in one right-aligned row; for example, a value 20 wide at (-68, 32) puts the caption's
        // right edge at (-88, 32).
        lvTxt.rectTransform.anchoredPosition = txtValue.rectTransform.anchoredPosition - new Vector2(txtValue.preferredWidth, 0);
        
        Outline outLine = lvTxt.gameObject.GetComponent<Outline>();
        if (outLine == null)
        {
            outLine = lvTxt.gameObject.AddComponent<Outline>();
        }
        outLine.effectColor = Color.black;
    }
}
