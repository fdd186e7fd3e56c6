/*
 * Draws a battle-point badge on an icon. OnView styles a named image and a text element, filling
 * the text from the character data captured at construction. OnDestroy looks up those same two
 * named elements and destroys them at once. It keeps no references to them, so the names used in
 * OnView and OnDestroy must match.
 */
using UnityEngine;
using UnityEngine.UI;
using Libra.Unity.UI;

/// <summary>
/// 获取装备获取战力
/// </summary>
public class LegendSubBPIcon : LegendBaseIcon
{
    /// <summary>
    /// battlePoint is read from this each time OnView builds the view.
    /// </summary>
    CharacterData m_CharData;
    public LegendSubBPIcon(CharacterData charData)
    {
        m_CharData = charData;
    }

    public override void OnView()
    {
        Image bpcon = GetImage("BPIcon", true);
        bpcon.gameObject.SetActive(true);
        bpcon.rectTransform.sizeDelta = new Vector2(53, 56);
        bpcon.rectTransform.anchoredPosition = new Vector2(-42, -68);
        bpcon.rectTransform.localScale = new Vector3(0.45f, 0.45f, 1);
        IconHelper.SetImage(bpcon, "icon_battlepower");

        Text txtValue = GetText("BP");
        IconHelper.SetText(txtValue);
        txtValue.fontSize = 20;
        txtValue.alignment = TextAnchor.MiddleRight;
        // Concatenating with string.Empty turns the numeric battlePoint into its text form.
        txtValue.text = string.Empty + m_CharData.battlePoint;
        // The pivot is on the left edge and the fitter widens the text to its preferred size, so
        // the number grows rightward from x = -21, beside the badge at x = -42.
        txtValue.rectTransform.pivot = new Vector2(0, 0.5f);
        txtValue.rectTransform.anchoredPosition = new Vector2(-21, -68);
        txtValue.color = new Color(255 / 255.0f, 234 / 255.0f, 172 / 255.0f);
        Outline outLine = txtValue.gameObject.GetComponent<Outline>();
        // Checking with GetComponent before AddComponent keeps repeated OnView calls from stacking
        // a second Outline or fitter on the same object.
        if (outLine == null)
        {
            outLine = txtValue.gameObject.AddComponent<Outline>();
        }
        outLine.effectColor = Color.black;
        ContentSizeFitter fitter = txtValue.gameObject.GetComponent<ContentSizeFitter>();
        if (fitter == null)
        {
            fitter = txtValue.gameObject.AddComponent<ContentSizeFitter>();
        }
        fitter.horizontalFit = ContentSizeFitter.FitMode.PreferredSize;

    }

    public override void OnDestroy()
    {
         Image icon = GetImage("BPIcon", true);
         UnityEngine.GameObject.DestroyImmediate(icon.gameObject);


         Text txtValue = GetText("BP");
         UnityEngine.GameObject.DestroyImmediate(txtValue.gameObject);

    }
}
